/*
 * Handle resolves the company and the optional report, then takes users either from the cache or
 * from GetAccessibleUsersQuery. It reads the schedule configuration to split its elements into the
 * one giving described time and those shown as columns. It then loads the users' schedules in the
 * date range, folds them into one row per user and day, and sorts the rows. GetHiddenColumns turns
 * the report's column settings into hide flags.
 */
using Application.Abstractions;
using Application.CaApplication.Reports.Queries.GetCreateReportViewModel;
using Application.CaApplication.Reports.Queries.GetReportData;
using Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfiguration;
using Application.Core.Container;
using Domain;
using Domain.Helpers;
using Domain.WorkTimes;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimeSchedules.Queries.GetWorkTimeSchedulesReport;

/// <summary>
/// One row per user and day of the work time schedules from StartDate to EndDate: the time
/// described in the schedule, the time of the day's closed work times, and one column per other
/// element of the company's schedule template. With a report id the users are those the report
/// gives access to and its column settings apply; without one, all active users of the company.
/// </summary>
public sealed class GetWorkTimeSchedulesReportQueryHandler : IRequestHandler<GetWorkTimeSchedulesReportQuery, WorkTimeScheduleReportModel>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ICache _cache;
    private readonly ISender _sender;

    public GetWorkTimeSchedulesReportQueryHandler(IAppDbContext context, ICurrentUserService currentUserService, ICache cache, ISender sender)
    {
        _context = context;
        _currentUserService = currentUserService;
        _cache = cache;
        _sender = sender;
    }

    public async Task<WorkTimeScheduleReportModel> Handle(GetWorkTimeSchedulesReportQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        // Both bounds are cut to midnight and compared inclusively with WorkTime.Day below.
        var startDate = request.StartDate.ToDateTime().Date;
        var endDate = request.EndDate.ToDateTime().Date;

        Report? report = null;
        if (request.Id.HasValue)
        {
            // The report must belong to the current company. An unknown id, or an id from another
            // company, leaves report null, so the handler then behaves as if no id was sent.
            report = await _context.Reports
                .Include(x => x.Accesses)
                .Include(x => x.PredefinedReportColumnsConfigurations)
                .AsNoTracking()
                .FirstOrDefaultAsync(x => x.Id == request.Id && x.CompanyId == companyId, cancellationToken);
        }

        var users = report == null
            ? _cache.GetUsersByCompany(companyId, true)
            : await _sender.Send(new GetAccessibleUsersQuery(report.Accesses.ToList(), report.UserFilter), cancellationToken);
        // A duplicated user id is kept once, with the first entry winning, so ToDictionary cannot
        // throw and each row can be looked up by id.
        var usersById = users.GroupBy(u => u.Id).ToDictionary(g => g.Key, g => g.First());
        var userIds = usersById.Keys.ToList();

        var configuration = await _sender.Send(new GetWorkTimeScheduleConfigurationQuery(), cancellationToken);
        // Only the first element with TimeValidate counts as described time. Every other element
        // that has an ElementId becomes one column, in configuration order. With no configuration
        // there is no time element and there are no columns.
        var timeElementId = configuration?.Elements.FirstOrDefault(x => x.TimeValidate)?.ElementId;
        var columnElements = configuration?.Elements
            .Where(x => !x.TimeValidate && x.ElementId.HasValue)
            .ToList() ?? [];

        var model = new WorkTimeScheduleReportModel
        {
            HiddenColumns = GetHiddenColumns(report),
            Columns = columnElements
                .Select(x => new WorkTimeScheduleReportColumn { Name = x.ElementName, Key = x.ElementId!.Value.ToString() })
                .ToList()
        };

        // A value linked to a dictionary entry reports that entry's Value instead of its own.
        var schedules = await _context.WorkTimeSchedules
            .AsNoTracking()
            .Where(x => x.WorkTime.CompanyId == companyId && userIds.Contains(x.WorkTime.UserId)
                        && x.WorkTime.Day >= startDate && x.WorkTime.Day <= endDate)
            .Select(x => new
            {
                x.WorkTimeId,
                x.WorkTime.Day,
                x.WorkTime.UserId,
                x.WorkTime.StartDate,
                x.WorkTime.EndDate,
                Values = x.Values
                    .Select(v => new { Value = v.HrComponentDictionaryValueId == null ? v.Value : v.HrComponentDictionaryValue.Value, v.HrComponentModelId })
                    .ToList()
            })
            .ToListAsync(cancellationToken);

        foreach (var day in schedules.GroupBy(x => new { x.UserId, x.Day.Date }).OrderBy(g => g.Key.Date))
        {
            // The query kept only users in userIds, so this lookup always finds the user.
            var user = usersById[day.Key.UserId];
            var values = day.SelectMany(x => x.Values).ToList();

            // Sums only the time element's values; with no time element the filter passes nothing
            // and the total stays zero.
            var described = values
                .Where(v => timeElementId.HasValue && v.HrComponentModelId == timeElementId)
                .Aggregate(TimeSpan.Zero, (sum, v) => sum + WorkTimeScheduleValue.TryGetTime(v.Value));

            // Each schedule row repeats its work time's start and end, so rows are first cut to
            // one per WorkTimeId; without that, a work time with two schedules would count twice.
            // Work times missing a start or an end add nothing. Example: 08:00 to 12:00 plus 13:00
            // to 17:00 gives 8 hours.
            var worked = day
                .GroupBy(x => x.WorkTimeId)
                .Select(g => g.First())
                .Where(x => x.StartDate.HasValue && x.EndDate.HasValue)
                .Aggregate(TimeSpan.Zero, (sum, x) => sum + (x.EndDate!.Value - x.StartDate!.Value));

            model.Data.Add(new WorkTimeScheduleReportUserData
            {
                UserId = user.Id,
                EmployeeId = user.GetErpId(companyId)?.ToString(),
                UserDisplayName = user.DisplayName,
                UserDepartment = user.GetDepartment(companyId),
                WorkTime = described.ToShortTime(),
                WorkTimeTotal = worked.ToShortTime(),
                Day = day.Key.Date.ToUnixTimestamp(),
                ColumnData = columnElements
                    .Select(e => new WorkTimeScheduleReportUserHrColumnData
                    {
                        Key = e.ElementId!.Value.ToString(),
                        Value = string.Join(", ", values
                            .Where(v => v.HrComponentModelId == e.ElementId && !string.IsNullOrWhiteSpace(v.Value))
                            .Select(v => v.Value)
                            .Distinct()),
                        ValueType = e.ValueType
                    })
                    .ToList()
            });
        }

        // The final order is by display name, then day, replacing the date order of the loop.
        model.Data = model.Data.OrderBy(x => x.UserDisplayName).ThenBy(x => x.Day.Value).ToList();
        return model;
    }

    /// <summary>
    /// Builds the six hide flags from the report's column settings. The first setting per column
    /// name wins. A column with no setting, or a request with no report at all, stays visible.
    /// </summary>
    private static WorkTimeScheduleReportColumnsConfig GetHiddenColumns(Report? report)
    {
        var hidden = report?.PredefinedReportColumnsConfigurations
            .GroupBy(x => x.ColumnName)
            .ToDictionary(g => g.Key, g => g.First().Hidden) ?? new Dictionary<string, bool>();
        bool Hidden(string column) => hidden.TryGetValue(column, out var value) && value;

        return new WorkTimeScheduleReportColumnsConfig(
            Hidden(nameof(WorkTimeScheduleReportColumnsConfig.Day)),
            Hidden(nameof(WorkTimeScheduleReportColumnsConfig.UserDisplayName)),
            Hidden(nameof(WorkTimeScheduleReportColumnsConfig.UserDepartment)),
            Hidden(nameof(WorkTimeScheduleReportColumnsConfig.WorkTime)),
            Hidden(nameof(WorkTimeScheduleReportColumnsConfig.WorkTimeTotal)),
            Hidden(nameof(WorkTimeScheduleReportColumnsConfig.EmployeeId)));
    }
}
