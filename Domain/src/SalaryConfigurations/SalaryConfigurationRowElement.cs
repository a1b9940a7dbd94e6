using Domain.Abstractions;
using Domain.Enums;

namespace Domain.SalaryConfigurations;

/// <summary>
/// One element of a salary view row: an HR component value or a nested element.
/// </summary>
public class SalaryConfigurationRowElement : IOrdered
{
    public int Id { get; set; }
    public SalaryConfigurationRowElementType Type { get; set; }
    public bool HideZeroValues { get; set; }
    public CalculateType? CalculateType { get; set; }
    public short Order { get; set; }
    public short? Flex { get; set; }

    public int? HrComponentId { get; set; }
    public HrComponentModel? HrComponent { get; set; }

    public int? ParentId { get; set; }
    public SalaryConfigurationRowElement? Parent { get; set; }

    public int SalaryConfigurationRowId { get; set; }
    public SalaryConfigurationRow SalaryConfigurationRow { get; set; }
}
