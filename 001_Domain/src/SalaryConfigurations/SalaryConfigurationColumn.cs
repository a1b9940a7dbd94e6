namespace Domain.SalaryConfigurations;

/// <summary>
/// A column of a salary view section, made of rows.
/// </summary>
public class SalaryConfigurationColumn
{
    public int Id { get; set; }

    public int SalaryConfigurationSectionId { get; set; }
    public SalaryConfigurationSection SalaryConfigurationSection { get; set; }

    public ICollection<SalaryConfigurationRow> Rows { get; set; } = new List<SalaryConfigurationRow>();
}
