/*
 * Holds one user's night-hour totals, one list per billing period and one per month. Each entry
 * has inclusive start and end dates and the summed hours. Both lists start empty, so a user with
 * no periods still serializes with empty arrays.
 */
namespace Application.CaApplication.Calendar.Queries;

public class NightHoursBillingPeriodResponse(string userId, string displayName)
{
    public string UserId { get; init; } = userId;
    public string DisplayName { get; init; } = displayName;
    public List<PeriodNightHoursModel> PeriodNightHours { get; init; } = [];
    public List<MonthNightHoursModel> MonthNightHours { get; init; } = [];

    public class PeriodNightHoursModel
    {
        public DateOnly StartDate { get; init; }
        public DateOnly EndDate { get; init; }
        public double NightHours { get; init; }
    }

    public class MonthNightHoursModel
    {
        public DateOnly StartDate { get; init; }
        public DateOnly EndDate { get; init; }
        public double NightHours { get; init; }
    }
}
