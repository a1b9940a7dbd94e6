/*
 * Input for creating a report configuration; both id lists start empty rather than null.
 */
namespace Application.Controllers.Resources;

public class ReportConfigurationResourceCreate
{
    public string? Name { get; set; }
    public string? Shortcut { get; set; }
    public bool ShowOnPrint { get; set; }
    public List<int> Applications { get; set; } = new();
    public List<int> SubConfigurations { get; set; } = new();
}
