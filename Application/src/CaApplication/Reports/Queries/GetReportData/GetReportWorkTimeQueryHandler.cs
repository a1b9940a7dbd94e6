/*
 * Builds the work-time report in memory. Company users come from the cache, keyed by Id. Their
 * entries in the date range are read from the database, and each entry becomes a row of user,
 * month, type label and hours. The rows are then grouped by user, by month and by label. The
 * sorted set of labels found is returned alongside the groups as the report's columns.
 */
using Application.Abstractions;
using Application.Core.Container;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Reports.Queries.GetReportData;

/// <summary>
/// Sums the closed work times of the company's active users from StartDate to EndDate (both days
/// counted) per user, per month ("yyyy-MM") and per kind of work time, in hours.
/// </summary>
public sealed class GetReportWorkTimeQueryHandler : IRequestHandler<GetReportWorkTimeQuery, ReportWorkTimeSchedulesBrief>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ICache _cache;

    public GetReportWorkTimeQueryHandler(IAppDbContext context, ICurrentUserService currentUserService, ICache cache)
    {
        _context = context;
        _currentUserService = currentUserService;
        _cache = cache;
    }

    public async Task<ReportWorkTimeSchedulesBrief> Handle(GetReportWorkTimeQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        // Only the date part of each bound is kept, so the Day comparisons below take in the whole
        // first and last day.
        var startDate = request.StartDate.ToDateTime().Date;
        var endDate = request.EndDate.ToDateTime().Date;

        // Grouping by Id and taking the first entry keeps one user per Id, so ToDictionary cannot
        // throw when the cache lists a user twice.
        var users = _cache.GetUsersByCompany(companyId, true)
            .GroupBy(u => u.Id)
            .ToDictionary(g => g.Key, g => g.First());
        var userIds = users.Keys.ToList();

        // Only entries with both StartDate and EndDate set are read, so open entries never reach
        // the hour calculation.
        var workTimes = await _context.WorkTimes
            .AsNoTracking()
            .Where(w => w.CompanyId == companyId && userIds.Contains(w.UserId) && w.Day >= startDate && w.Day <= endDate
                        && w.StartDate != null && w.EndDate != null)
            .ToListAsync(cancellationToken);

        // A null from CalculateHours counts as 0 hours. The month key is the year and the
        // zero-padded month, so ordering the keys as text gives calendar order.
        var rows = workTimes
            .Select(w => new { w.UserId, Month = w.Day.ToString("yyyy-MM"), Name = TypeName(w.TimeType), Hours = WorkTime.CalculateHours(w) ?? 0 })
            .ToList();

        // Each label appears once and in sorted order across all users, so a user who has no hours
        // for a label simply has no key for it.
        var names = rows.Select(r => r.Name).Distinct().OrderBy(n => n).ToArray();

        var briefs = rows
            .GroupBy(r => r.UserId)
            .Select(userRows =>
            {
                // This lookup cannot miss, because the work times were filtered to the Ids of the
                // cached users.
                var user = users[userRows.Key];
                // Hours are rounded to two places after summing, so 1.333 + 1.333 gives 2.67.
                var monthly = userRows
                    .GroupBy(r => r.Month)
                    .OrderBy(g => g.Key)
                    .ToDictionary(
                        g => g.Key,
                        g => g.GroupBy(r => r.Name).ToDictionary(n => n.Key, n => Math.Round(n.Sum(r => r.Hours), 2)));
                // A missing name or department becomes an empty string, so the ordering by
                // DisplayName never meets null.
                return new ReportBriefTimes(user.DisplayName ?? string.Empty, user.GetDepartment(companyId) ?? string.Empty, monthly);
            })
            .OrderBy(b => b.DisplayName)
            .ToList();

        return new ReportWorkTimeSchedulesBrief(names, briefs);
    }

    /// <summary>
    /// Falls back to the enum member's name when GetTypeName throws ArgumentOutOfRangeException, so
    /// an unlabelled type still gets its own column instead of failing the whole report.
    /// </summary>
    private static string TypeName(WorkTimeType type)
    {
        try
        {
            return WorkTime.GetTypeName(type);
        }
        catch (ArgumentOutOfRangeException)
        {
            return type.ToString();
        }
    }
}
