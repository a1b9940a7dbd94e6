using Application.Core.Authorization;

namespace Presentation.Common;

/// <summary>
/// Access rights that AuthorizeActionsAttribute asks for, as AuthRoles permission codes.
/// </summary>
public static class AccessRight
{
    public const string CalendarView = AuthRoles.CanCalendar;
    public const string CalendarConfigurationRead = AuthRoles.CanAdministrationCalendarView;
}
