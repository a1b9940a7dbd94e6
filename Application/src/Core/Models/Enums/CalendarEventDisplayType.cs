/*
 * Two ways of showing calendar events: by work time or by work type.
 */
namespace Application.Core.Models.Enums;

public enum CalendarEventDisplayType
{
    WorkTime,
    WorkType
}
