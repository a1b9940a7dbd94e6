/*
 * Result shape that returns a company's calendar MinimizeHeader setting to callers.
 */
namespace Application.CaApplication.CalendarConfigurations;

public class CalendarConfigurationBrief(bool minimizeHeader)
{
    public bool MinimizeHeader { get; set; } = minimizeHeader;
}
