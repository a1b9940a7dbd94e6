/*
 * Contract for a calendar conflict that can describe its event as text.
 */
namespace Application.Core.Repositories.Calendar;

public interface ICalendarEventConflict
{
    string GetEventDescription();
}
