/*
 * Names one extra table column and the tooltip text shown for it.
 */
namespace Application.Controllers.Resources;

public class CalendarTableAdditionalColumnResource
{
    public string Name { get; set; }
    public string Tooltip { get; set; }
}
