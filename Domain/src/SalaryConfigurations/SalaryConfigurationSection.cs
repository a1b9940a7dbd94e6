using Domain.Abstractions;
namespace Domain.SalaryConfigurations;

/// <summary>
/// A section of a company's salary view, made of columns.
/// </summary>
public class SalaryConfigurationSection : IOrdered
{
    public int Id { get; set; }
    public string? Title { get; set; }
    public string? SubTitle { get; set; }
    public SalaryConfigurationType Type { get; set; }
    public short Order { get; set; }

    public Guid CompanyId { get; set; }
    public Company Company { get; set; }

    public ICollection<SalaryConfigurationColumn> Columns { get; set; } = new List<SalaryConfigurationColumn>();

    public bool CanDelete { get; set; }
}
