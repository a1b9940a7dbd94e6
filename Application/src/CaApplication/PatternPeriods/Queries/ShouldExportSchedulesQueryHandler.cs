/*
 * Reports whether the current user's company has calendar days still waiting to be posted to the
 * ERP within the company's schedule sync window. The company id comes from the current user
 * service, and the company is loaded to get that window. A single existence query over calendar
 * days then gives the answer, with a failure result when the id or the company is missing.
 */
using Application.Abstractions;
using Domain;
using Domain.Common;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.PatternPeriods.Queries;

public sealed class ShouldExportSchedulesQueryHandler : IRequestHandler<ShouldExportSchedulesQuery, Result<ShouldExportSchedulesDto>>
{
    private IAppDbContext context;
    private ICurrentUserService currentUserService;
    public ShouldExportSchedulesQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        this.context = context;
        this.currentUserService = currentUserService;
    }
    public async Task<Result<ShouldExportSchedulesDto>> Handle(ShouldExportSchedulesQuery request, CancellationToken cancellationToken)
    {

        var companyId = currentUserService.CompanyId;
        // An empty Guid is treated the same as a missing id.
        if (!companyId.HasValue || companyId.Value == Guid.Empty)
            return Result<ShouldExportSchedulesDto>.Failure("Company not found");

        var company = await context.Companies.FirstOrDefaultAsync(c => c.Id == companyId.Value, cancellationToken);

        if (company is null)
            return Result<ShouldExportSchedulesDto>.Failure("Company not found");

        var (startDate, endDate) = company.GetScheduleSyncDatePeriod();

        // Both bounds are inclusive, and time of day is dropped from Day, so a day on endDate at
        // 18:00 still matches. Days with no ScheduleEventName never count.
        var exportSchedules = await context.CalendarDays.AnyAsync(x => x.CompanyId == companyId.Value
                                                                       && x.ScheduleEventName != null
                                                                       && x.SynchronizationStatus == ErpSynchronizationStatus.NeedToBePostedToErp
                                                                       && x.Day.Date >= startDate.ToDateTime(TimeOnly.MinValue)
                                                                       && x.Day.Date <= endDate.ToDateTime(TimeOnly.MinValue), cancellationToken);

        return Result<ShouldExportSchedulesDto>.Success(new ShouldExportSchedulesDto(exportSchedules));
    }
}
