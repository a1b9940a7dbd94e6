/*
 * Produces the delegation report view for a stored report of the caller's company. The handler
 * loads the report with its accesses and column settings and asks GetAccessibleUsersQuery, through
 * MediatR, which users it covers. It then queries their trips within the requested range and
 * computes kilometres and amounts in memory. Finally it pairs the rows with the hidden-column
 * flags. A missing report, or one belonging to another company, raises NotFoundException.
 */
using System.Globalization;
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.CaApplication.Reports.Queries.GetCreateReportViewModel;
using Application.CaApplication.Reports.Queries.GetReportData;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Delegations.Queries;

/// <summary>
/// Builds the predefined delegation report: one row per trip of the delegations of the users the
/// report gives access to, with the kilometres driven and what they cost at the delegation's rates.
/// </summary>
public sealed class GetDelegationReportQueryHandler : IRequestHandler<GetDelegationReportQuery, DelegationReportView>
{
    /// <summary>
    /// This culture is used only to turn the delegation month number into a Polish month name.
    /// </summary>
    private static readonly CultureInfo Polish = new("pl-PL");

    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ISender _sender;

    public GetDelegationReportQueryHandler(IAppDbContext context, ICurrentUserService currentUserService, ISender sender)
    {
        _context = context;
        _currentUserService = currentUserService;
        _sender = sender;
    }

    public async Task<DelegationReportView> Handle(GetDelegationReportQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();

        // Matching on both id and company means another company's report id is treated as not
        // found; a null request id appears as 0 in the message.
        var report = await _context.Reports
            .Include(x => x.Accesses)
            .Include(x => x.PredefinedReportColumnsConfigurations)
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.Id == request.Id && x.CompanyId == companyId, cancellationToken)
            ?? throw new NotFoundException("report", request.Id ?? 0);

        // Send runs the nested query through the full MediatR pipeline, including its behaviours.
        var users = await _sender.Send(new GetAccessibleUsersQuery(report.Accesses.ToList(), report.UserFilter), cancellationToken);
        // Grouping by id keeps one display name per user when the accessible list holds
        // duplicates; the first name wins.
        var displayNames = users.GroupBy(u => u.Id).ToDictionary(g => g.Key, g => g.First().DisplayName);
        // The ids are materialized as a list so that Contains can be translated into an IN filter
        // on the owner id.
        var userIds = displayNames.Keys.ToList();

        // The query is still an IQueryable and nothing runs yet, so the date filters below become
        // part of the same SQL.
        var trips = _context.DelegationTrips
            .AsNoTracking()
            .Where(t => t.Delegation.CompanyId == companyId && userIds.Contains(t.Delegation.UserApplication.OwnerId));

        // A trip is reported when it overlaps the requested range.
        if (request.StartDate.HasValue)
        {
            // Only the date part is kept, so any time of day in the start bound is ignored.
            var start = request.StartDate.Value.ToDateTime().Date;
            // With a range starting on the 10th, a trip from the 8th to the 11th is kept, while
            // one ending on the 9th is dropped.
            trips = trips.Where(t => t.DateEnd >= start);
        }

        if (request.EndDate.HasValue)
        {
            var end = request.EndDate.Value.ToDateTime().Date;
            // The end bound is compared with DateStart, so a trip that begins on the end date
            // itself is kept.
            trips = trips.Where(t => t.DateStart <= end);
        }

        // The anonymous projection fetches only the needed columns. Goal and Reason fall back to
        // the application's values when the trip has none of its own.
        var rows = await trips
            .OrderBy(t => t.DateStart)
            .Select(t => new
            {
                Project = t.ProjectDictionaryValue != null ? t.ProjectDictionaryValue.Value : null,
                t.Delegation.DelegationYear,
                t.Delegation.DelegationMonth,
                t.DateStart,
                t.TimeStart,
                t.DateEnd,
                t.TimeEnd,
                Goal = t.Goal ?? t.Delegation.UserApplication.DelegationGoal,
                Reason = t.Reason ?? t.Delegation.UserApplication.DelegationReason,
                t.TypeOfTransport,
                t.KmCarBigger,
                t.KmCarSmaller,
                t.KmMotorcycle,
                t.KmMoped,
                t.Delegation.KmCarBiggerAmount,
                t.Delegation.KmCarSmallerAmount,
                t.Delegation.KmMotorcycleAmount,
                t.Delegation.KmMopedAmount,
                t.Delegation.UserApplication.OwnerId,
                t.Delegation.Status
            })
            .ToListAsync(cancellationToken);

        var delegations = rows.Select(r =>
        {
            // The kilometres of all four vehicle kinds are summed, and each kind is priced at its
            // own delegation rate. For example, 100 km by bigger car at 1.15 plus 20 km by moped
            // at 0.42 gives 120 km and 123.40 to pay.
            decimal km = r.KmCarBigger + r.KmCarSmaller + r.KmMotorcycle + r.KmMoped;
            var toPay = r.KmCarBigger * r.KmCarBiggerAmount + r.KmCarSmaller * r.KmCarSmallerAmount +
                        r.KmMotorcycle * r.KmMotorcycleAmount + r.KmMoped * r.KmMopedAmount;
            // Continuing that example, the cost per kilometre is 123.4 / 120, rounded to 4 places
            // as 1.0283. No kilometres gives 0 instead of a division by zero, and a month outside
            // 1–12 gives a null name. DateFrom and DateTo join each date with its time of day.
            return new DelegationReportResponse
            {
                Project = r.Project,
                Year = r.DelegationYear,
                Month = r.DelegationMonth is >= 1 and <= 12 ? Polish.DateTimeFormat.GetMonthName(r.DelegationMonth) : null,
                DateFrom = r.DateStart.Date + r.TimeStart,
                DateTo = r.DateEnd.Date + r.TimeEnd,
                Goal = r.Goal,
                Reason = r.Reason,
                MeansOfCommunication = r.TypeOfTransport,
                KmTraveled = km,
                CostPerTraveledKm = km > 0 ? Math.Round(toPay / km, 4) : 0,
                ToPay = Math.Round(toPay, 2),
                User = displayNames.GetValueOrDefault(r.OwnerId),
                Status = r.Status
            };
        }).ToList();

        // Duplicate configuration entries for a column collapse to the first one.
        var hidden = report.PredefinedReportColumnsConfigurations
            .GroupBy(x => x.ColumnName)
            .ToDictionary(g => g.Key, g => g.First().Hidden);
        // A column with no configuration entry counts as shown.
        bool Hidden(string column) => hidden.TryGetValue(column, out var value) && value;

        // The arguments are positional, so their order must match the
        // DelegationReportColumnsConfig constructor.
        var hiddenColumns = new DelegationReportColumnsConfig(
            Hidden(nameof(DelegationReportColumnsConfig.User)),
            Hidden(nameof(DelegationReportColumnsConfig.Status)),
            Hidden(nameof(DelegationReportColumnsConfig.Project)),
            Hidden(nameof(DelegationReportColumnsConfig.Year)),
            Hidden(nameof(DelegationReportColumnsConfig.Month)),
            Hidden(nameof(DelegationReportColumnsConfig.DateFrom)),
            Hidden(nameof(DelegationReportColumnsConfig.DateTo)),
            Hidden(nameof(DelegationReportColumnsConfig.Goal)),
            Hidden(nameof(DelegationReportColumnsConfig.Reason)),
            Hidden(nameof(DelegationReportColumnsConfig.MeansOfCommunication)),
            Hidden(nameof(DelegationReportColumnsConfig.KmTraveled)),
            Hidden(nameof(DelegationReportColumnsConfig.CostPerTraveledKm)),
            Hidden(nameof(DelegationReportColumnsConfig.CostPerKmForPassengerCars)),
            Hidden(nameof(DelegationReportColumnsConfig.ToPay)));

        return new DelegationReportView(delegations, hiddenColumns);
    }
}
