using Domain.Abstractions;
namespace Domain.SalaryConfigurations;

/// <summary>
/// A titled row of a salary view column, made of elements.
/// </summary>
public class SalaryConfigurationRow : IOrdered
{
    public int Id { get; set; }
    public string? Title { get; set; }
    public string? Discriminator { get; set; }
    public short Order { get; set; }

    public int SalaryConfigurationColumnId { get; set; }
    public SalaryConfigurationColumn SalaryConfigurationColumn { get; set; }

    public ICollection<SalaryConfigurationRowElement> Elements { get; set; } = new List<SalaryConfigurationRowElement>();
}
