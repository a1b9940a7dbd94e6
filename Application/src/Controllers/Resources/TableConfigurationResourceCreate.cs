/*
 * Input for creating a calendar table configuration: texts, colours, TopValue and BottomValue
 * types, and sub-application and sub-configuration id lists that start empty. SubtractionId,
 * SubtractFromId and FilterScheduleId are optional ids that stay null when unset.
 */
using Domain.CalendarConfigurations;

namespace Application.Controllers.Resources;

public class TableConfigurationResourceCreate
{
    public string? Description { get; set; }
    public string? Shortcut { get; set; }
    public string? BackgroundColor { get; set; }
    public string? FontColor { get; set; }
    public CalendarTableConfigurationType TopValue { get; set; }
    public CalendarTableConfigurationType BottomValue { get; set; }
    public List<int> SubApplications { get; set; } = new();
    public List<int> SubConfigurations { get; set; } = new();
    public int? SubtractionId { get; set; }
    public int? SubtractFromId { get; set; }
    public bool AllowNegativeNumbers { get; set; }
    public int? FilterScheduleId { get; set; }
}
