/*
 * Checks whether a calendar event may be created; one overload also returns an explanatory
 * message.
 */
namespace Application.Core.Repositories;

public interface ICalendarEventConflictManager
{
    bool CanCreateEvent(Guid companyId, CalendarEventConflictModel model, out string message);
    bool CanCreateEvent(Guid companyId, CalendarEventConflictModel model);
}
