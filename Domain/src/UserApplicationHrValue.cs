using Domain.Enums;

namespace Domain;

/// <summary>
/// One HR value filed with a request: the value of an HR component for a period, and what the
/// request does with it.
/// </summary>
public class UserApplicationHrValue
{
    public int Id { get; set; }
    public Guid? Guid { get; set; }
    public string? Value { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public int Order { get; set; }
    public int ValueIndex { get; set; }
    public int DataIndex { get; set; }
    public HrDataOperationType OperationType { get; set; }
    public UserApplicationHrValueCommandType CommandType { get; set; }
    public ErpSynchronizationStatus Status { get; set; }
    public string? ErpError { get; set; }

    public int HrComponentModelId { get; set; }
    public HrComponentModel HrComponentModel { get; set; }
    public int? HrComponentModelParentId { get; set; }

    public int UserApplicationId { get; set; }
    public UserApplication UserApplication { get; set; }
}
