using System.Net;
using Application.Abstractions;
using Application.CaApplication.Reports.Queries.GetReportData;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Reports.Queries.GetVacationPlanReport;

/// <summary>
/// One row per employee of the vacation plan report: the leave balance of Year and of the three
/// years before it (read on 1 January, as the planned-days route reads the balance), the planned
/// days of the year's leave requests by the month they start in, the days left once the requests
/// not yet accepted come off the balance, and the company's work norm element as the employment
/// rate. Leave requests are those of the request types that draw on the company's first leave
/// balance.
/// </summary>
public sealed class GetVacationPlanReportQueryHandler : IQueryHandler<GetVacationPlanReportQuery, VacationPlanReportResponse>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
    private readonly ISender _sender;

    public GetVacationPlanReportQueryHandler(IAppDbContext context, ICurrentUserService currentUserService,
        ICacheService<Domain.Application, ApplicationBase> applicationCache, ISender sender)
    {
        _context = context;
        _currentUserService = currentUserService;
        _applicationCache = applicationCache;
        _sender = sender;
    }

    public async Task<Result<VacationPlanReportResponse>> Handle(GetVacationPlanReportQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        var report = await _context.Reports
            .Include(x => x.Accesses)
            .Include(x => x.PredefinedReportColumnsConfigurations)
            .AsNoTracking()
            .FirstOrDefaultAsync(x => x.Id == request.Id && x.CompanyId == companyId && x.Origin == ReportOrigin.VacationPlan, cancellationToken);
        if (report is null)
            return Result<VacationPlanReportResponse>.Failure("report not found", HttpStatusCode.NotFound);

        var users = await _sender.Send(new GetAccessibleUsersQuery(report.Accesses.ToList(), report.UserFilter), cancellationToken);
        var userIds = users.Select(u => u.Id).ToList();
        var company = await _context.Companies.AsNoTracking().Select(c => new { c.Id, c.WorkNormId, c.WorkNormParentId }).FirstAsync(c => c.Id == companyId, cancellationToken);

        var definitions = _applicationCache.GetCache().GetByCompanyId(companyId).Where(a => a.VacationBalanceId != null).OrderBy(a => a.Id).ToList();
        var leave = definitions.FirstOrDefault();
        var leaveIds = definitions.Where(a => a.VacationBalanceId == leave?.VacationBalanceId && a.VacationBalanceParentId == leave?.VacationBalanceParentId).Select(a => a.Id).ToList();
        var requests = await _context.UserApplications
            .AsNoTracking()
            .Where(x => x.CompanyId == companyId && userIds.Contains(x.OwnerId) && leaveIds.Contains(x.ApplicationId) && x.StartDate.Year == request.Year
                        && x.Status != ApplicationStatus.Odrzucony && x.Status != ApplicationStatus.Anulowany)
            .Select(x => new { x.OwnerId, x.StartDate.Month, x.PlannedWorkDays, x.Status })
            .ToListAsync(cancellationToken);

        double? Limit(ApplicationUser user, int year)
        {
            if (leave is null)
                return null;
            var day = new DateTime(year, 1, 1);
            var balance = user.GetElementValue(companyId, day, leave.VacationBalanceId, leave.VacationBalanceParentId, out var startPeriodDate, out _);
            if (leave.BalanceForTheNextYearInvalid(day, startPeriodDate))
                return null;
            return balance.TryGetDouble(out var value) ? value : null;
        }

        var rows = users.Select(user =>
        {
            var planned = requests.Where(r => r.OwnerId == user.Id).ToList();
            double Month(int month) => planned.Where(r => r.Month == month).Sum(r => r.PlannedWorkDays ?? 0);
            var limits = Enumerable.Range(0, 4).Select(i => Limit(user, request.Year - i)).ToList();
            var total = limits.Any(l => l.HasValue) ? limits.Sum() : null;
            // Accepting a request already takes its days off the balance; the others are still to come off it.
            var pendingDays = planned.Where(r => r.Status != ApplicationStatus.Zaakceptowany).Sum(r => r.PlannedWorkDays ?? 0);
            return new VacationPlanReportRow
            {
                UserId = user.Id,
                DisplayName = user.DisplayName,
                Department = user.GetDepartment(companyId),
                // "Tak" once every planned request of the year has passed its acceptance.
                ManagerAcceptance = planned.Count == 0 ? null : planned.All(r => r.Status == ApplicationStatus.Zaakceptowany) ? "Tak" : "Nie",
                VacationCurrentYear = limits[0],
                VacationOverdueR1 = limits[1],
                VacationOverdueR2 = limits[2],
                VacationOverdueR3 = limits[3],
                TotalVacationLimit = total,
                EmploymentRate = company.WorkNormId is null ? null : user.GetElementValue(companyId, DateTime.Today, company.WorkNormId, company.WorkNormParentId, out _, out _),
                January = Month(1), February = Month(2), March = Month(3), April = Month(4), May = Month(5), June = Month(6),
                July = Month(7), August = Month(8), September = Month(9), October = Month(10), November = Month(11), December = Month(12),
                TotalPlannedDays = planned.Sum(r => r.PlannedWorkDays ?? 0),
                RemainingDays = total - pendingDays
            };
        }).OrderBy(r => r.DisplayName).ToList();

        // A column without a saved entry is shown.
        var hidden = report.PredefinedReportColumnsConfigurations.GroupBy(x => x.ColumnName).ToDictionary(g => g.Key, g => g.First().Hidden);
        var columns = typeof(VacationPlanReportColumnsConfig).GetConstructors()[0];
        var hiddenColumns = (VacationPlanReportColumnsConfig)columns.Invoke(columns.GetParameters().Select(p => (object)(hidden.TryGetValue(p.Name!, out var value) && value)).ToArray());

        return Result<VacationPlanReportResponse>.Success(new VacationPlanReportResponse { Rows = rows, HiddenColumns = hiddenColumns });
    }
}
