using Domain.Abstractions;
namespace Domain.SalaryConfigurations;

/// <summary>
/// A column of a salary view section, made of rows.
/// </summary>
public class SalaryConfigurationColumn : IOrdered
{
    public int Id { get; set; }
    public string? Title { get; set; }
    public short Order { get; set; }
    public short? Flex { get; set; }
    public bool CanDelete { get; set; }

    public int SalaryConfigurationSectionId { get; set; }
    public SalaryConfigurationSection SalaryConfigurationSection { get; set; }

    public ICollection<SalaryConfigurationRow> Rows { get; set; } = new List<SalaryConfigurationRow>();
}
