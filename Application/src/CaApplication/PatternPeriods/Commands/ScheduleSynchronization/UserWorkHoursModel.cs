/*
 * Groups one user's identifiers with the Hours entries and calendar days supplied for that user.
 */
using Domain;

namespace Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;

public class UserWorkHoursModel
{
    public string UserId { get; init; }
    public int? ErpId { get; init; }
    public WorkHourSyncModel[] Hours { get; init; }
    public IReadOnlyList<CalendarDay> CalendarDays { get; init; }
}
