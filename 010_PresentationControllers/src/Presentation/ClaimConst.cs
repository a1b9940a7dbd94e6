using Application.Core.Authorization;

namespace Presentation;

/// <summary>
/// Policy names under the areas the calendar actions name; each one is a permission code of
/// AuthRoles, so it is checked like the numeric policies.
/// </summary>
public static class ClaimConst
{
    public static class Calendar
    {
        public const string DEFINITION = AuthRoles.CanAdministrationCalendarEdit;
        public const string WRITEINDIVIDUAL = AuthRoles.CanApplication;
        public const string WRITEGROUP = AuthRoles.CanApplicationCreateForUser;
    }

    public static class WorkTimePlannerAccess
    {
        public const string WORKTIMEACCESS = AuthRoles.CanCalendarWorkTime;
        public const string WORKTIMEEDIT = AuthRoles.CanCalendarWorkTimeEdit;
    }
}
