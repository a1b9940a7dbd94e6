/*
 * Extends a period summary with the raw collect and balance records, and finds the records whose
 * application starts on a given date. ToAggregate folds the balances for one date into a single
 * balance. It adds paid time into the regular and holiday totals and concatenates the balances'
 * collects.
 */
using Domain;
using Domain.Helpers;
using Domain.Overtimes;

namespace Application.Core.Models;

public class UserApplicationOvertimePeriodBriefExtended : UserApplicationOvertimePeriodBrief
{
    public required List<UserApplicationOvertimeCollect> Collects { get; set; }
    public required List<UserApplicationOvertimeBalance> Balances { get; set; } = [];

    /// <summary>
    /// Compares only the calendar date of the application's start and ignores the time of day.
    /// Every balance needs its UserApplication loaded, or the lambda throws.
    /// </summary>
    public IEnumerable<UserApplicationOvertimeBalance> FindBalances(DateOnly date)
    {
        return Balances.Where(x => x.UserApplication.StartDate.ToDateOnly() == date);
    }

    public IEnumerable<UserApplicationOvertimeCollect> FindCollects(DateOnly date)
    {
        return Collects.Where(x => x.CollectingUserApplication.StartDate.ToDateOnly() == date);
    }
}

public static class UserApplicationOvertimePeriodBriefExtendedExtensions
{
    public static UserApplicationOvertimeBalance ToAggregate(this IEnumerable<UserApplicationOvertimeBalance> balances,
        DateOnly date)
    {
        // The seed carries a null application, and the accumulator keeps the first non-null
        // application it meets. For example, one balance with 2h plus 1h paid and another with 3h
        // give a regular time of 6h.
        var (daysFromUserApplication,
                timeFromUserApplication,
                timeFromHolidayUserApplication,
                userApplication,
                collects) =
            balances
                .Where(x => x.UserApplication.StartDate.ToDateOnly() == date)
                .Aggregate(
                    (DaysFromUserApplication: 0,
                        TimeFromUserApplication: TimeSpan.Zero,
                        TimeFromHolidayUserApplication: TimeSpan.Zero,
                        UserApplication: (UserApplication)null!,
                        Collects: Enumerable.Empty<UserApplicationOvertimeCollect>()),
                    (acc, val) =>
                        (acc.DaysFromUserApplication + val.DaysFromUserApplication,
                            acc.TimeFromUserApplication + val.TimeFromUserApplication +
                            val.TimePayedFromUserApplication,
                            acc.TimeFromHolidayUserApplication + val.TimeFromHolidayUserApplication +
                            val.TimePayedFromHolidayUserApplication,
                            acc.UserApplication! ?? val.UserApplication!,
                            acc.Collects.Concat(val.Collects)));

        // Reached when no balance matched the date or none had an application, so Empty is
        // returned instead of an aggregate.
        if (userApplication is null)
        {
            return UserApplicationOvertimeBalance.Empty;
        }

        return UserApplicationOvertimeBalance.CreateAggregate(
            daysFromUserApplication,
            timeFromUserApplication,
            timeFromHolidayUserApplication,
            userApplication,
            collects
        );
    }
}
