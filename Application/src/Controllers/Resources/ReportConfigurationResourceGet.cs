/*
 * Report configuration returned to clients: the create fields plus Id, a non-nullable Name and Lp,
 * with both id lists starting empty.
 */
namespace Application.Controllers.Resources;

public class ReportConfigurationResourceGet
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string? Shortcut { get; set; }
    public bool ShowOnPrint { get; set; }
    public short Lp { get; set; }
    public List<int> Applications { get; set; } = new();
    public List<int> SubConfigurations { get; set; } = new();
}
