using Domain;

namespace Infrastructure;

internal static class PatternAssignmentExtensions
{
    /// <summary>
    /// The schedule assignments whose days overlap start to end (both included); an assignment
    /// without an end date runs on indefinitely. The order of the list is kept.
    /// </summary>
    public static IEnumerable<PatternPeriodApplicationUser> GetSchedulesBetweenDates(this IEnumerable<PatternPeriodApplicationUser> assignments, DateTime start, DateTime end)
        => assignments.Where(a => a.StartDate.Date <= end.Date && (a.EndDate == null || a.EndDate.Value.Date >= start.Date));
}
