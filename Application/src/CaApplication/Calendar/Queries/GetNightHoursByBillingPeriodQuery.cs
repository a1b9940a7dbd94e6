/*
 * Reports night hours per user, totalled for each billing period and for each month in a date
 * range. The handler takes the current user's company, picks its cached users, asks the user
 * repository for each user's billing periods, and sums the night-hour cache entries whose day
 * falls in each span. It builds one response per user, with a list of billing periods and a list
 * of months.
 */
using Application.Core.Container;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Core.Solid.NightHours;
using Domain.TempAbstractions.Messaging;
using Application.Abstractions;
using Application.Core;
using Domain.Common;
using Domain.Helpers;

namespace Application.CaApplication.Calendar.Queries;

public sealed class GetNightHoursByBillingPeriodQuery : IQuery<List<NightHoursBillingPeriodResponse>>
{
    /// <summary>
    /// An empty list means every user in the company is included.
    /// </summary>
    public List<string> UserIds { get; init; } = [];
    public DateOnly StartDate { get; init; }
    public DateOnly EndDate { get; init; }
}

public sealed class GetNightHoursByBillingPeriodQueryHandler(
    ICache cache,
    IApplicationUserRepository applicationUserRepository,
    ICurrentUserService currentUserService,
    ICacheService<WorkTimeCacheModel, NightHourCacheModel> nightHoursCache)
    : IQueryHandler<GetNightHoursByBillingPeriodQuery, List<NightHoursBillingPeriodResponse>>
{
    public Task<Result<List<NightHoursBillingPeriodResponse>>> Handle(GetNightHoursByBillingPeriodQuery request,
        CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();

        // The Count == 0 check lets an empty UserIds list match every cached user of the company.
        // Otherwise only the listed ids are kept, and unknown ids are dropped silently.
        var users = cache.GetUsersByCompany(companyId)
            .Where(x => request.UserIds.Contains(x.Id) || request.UserIds.Count == 0);

        var nightHoursByBillingPeriodResult = new List<NightHoursBillingPeriodResponse>();

        foreach (var user in users)
        {
            var periods = applicationUserRepository.CalculateUserBillingPeriods(companyId, user.Id, request.StartDate,
                request.EndDate);

            var nightHoursByBillingPeriod = new NightHoursBillingPeriodResponse(user.Id, user.DisplayName);

            foreach (var (dateFrom, dateTo) in periods)
            {
                // Each period's dateTo is treated as exclusive, so one day is taken off. A period
                // from the 1st of one month to the 1st of the next sums the 1st through the last
                // day of the first month, and that last day is what the response reports.
                var billingPeriodLastDay = dateTo.AddDays(-1);

                // Scans the whole cache for each period and keeps the entries for this user whose
                // day is in the inclusive range. Sum gives 0 when nothing matches.
                var nightHourTotalHours =
                    nightHoursCache
                        .GetCache()
                        .Where(x => x.Key.Day.ToDateOnly() >= dateFrom &&
                                    x.Key.Day.ToDateOnly() <= billingPeriodLastDay &&
                                    x.Key.UserId == user.Id)
                        .Sum(x => x.NightHoursTotalHours);

                nightHoursByBillingPeriod.PeriodNightHours.Add(new NightHoursBillingPeriodResponse.PeriodNightHoursModel
                {
                    StartDate = dateFrom,
                    EndDate = billingPeriodLastDay,
                    NightHours = nightHourTotalHours
                });
            }


            // Month totals use calendar spans built from the requested dates, not the user's
            // billing periods.
            foreach (var startMonthDate in request.StartDate.EachMonth(request.EndDate))
            {
                // The span ends one day before the same day next month. A start on the 1st of a
                // 30-day month ends on the 30th, and a start on the 15th ends on the 14th of the
                // next month.
                var endMonthDate = startMonthDate.AddMonths(1).AddDays(-1);

                var nightHourTotalHours =
                    nightHoursCache
                        .GetCache()
                        .Where(x => x.Key.Day.ToDateOnly() >= startMonthDate &&
                                    x.Key.Day.ToDateOnly() <= endMonthDate &&
                                    x.Key.UserId == user.Id)
                        .Sum(x => x.NightHoursTotalHours);

                nightHoursByBillingPeriod.MonthNightHours.Add(new NightHoursBillingPeriodResponse.MonthNightHoursModel
                {
                    StartDate = startMonthDate,
                    EndDate = endMonthDate,
                    NightHours = nightHourTotalHours
                });
            }

            nightHoursByBillingPeriodResult.Add(nightHoursByBillingPeriod);
        }

        // All the work runs synchronously and the result comes back as an already completed task.
        return Task.FromResult(Result<List<NightHoursBillingPeriodResponse>>.Success(nightHoursByBillingPeriodResult));
    }
}
