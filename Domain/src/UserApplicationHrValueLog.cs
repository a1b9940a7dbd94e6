using Domain.Enums;

namespace Domain;

/// <summary>
/// A copy of the HR values of a request as saved at one time; LogGuid groups the rows of one save.
/// </summary>
public class UserApplicationHrValueLog
{
    public int Id { get; set; }
    public Guid? SeparatorGuid { get; set; }
    public Guid? Guid { get; set; }
    public string? Value { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public int Order { get; set; }
    public int ValueIndex { get; set; }
    public int DataIndex { get; set; }
    public HrDataOperationType OperationType { get; set; }
    public UserApplicationHrValueCommandType CommandType { get; set; }
    public int HrComponentModelId { get; set; }
    public int? HrComponentModelParentId { get; set; }
    public DateTime CreatedDate { get; set; } = DateTime.Now;

    public int UserApplicationId { get; set; }
    public UserApplication UserApplication { get; set; }
}
