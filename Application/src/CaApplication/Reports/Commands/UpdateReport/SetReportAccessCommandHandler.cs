/*
 * Updates a predefined report from an UpdatePredefinedReport request. The handler loads the report
 * with its accesses, access groups and column configurations, and rejects it unless it belongs to
 * the current user's company. It then lets AutoMapper copy the request onto the report, rebuilds
 * the hidden-column rows if the report is predefined, and saves everything in one call.
 */
using GetCreateReportViewModel = Application.CaApplication.Reports.Queries.GetCreateReportViewModel;
using GetVacationPlanReport = Application.CaApplication.Reports.Queries.GetVacationPlanReport;
using Application.Core.Helpers;
using Microsoft.EntityFrameworkCore;
using Application.Abstractions;
using AutoMapper;
using Domain;
using MediatR;
using Application.CaApplication.Common.Exceptions;

namespace Application.CaApplication.Reports.Commands.UpdateReport;

public class SetReportAccessCommandHandler(IAppDbContext context, IMapper mapper, ICurrentUserService currentUserService)
    : IRequestHandler<UpdatePredefinedReport, int>
{
    public async Task<int> Handle(UpdatePredefinedReport request, CancellationToken cancellationToken)
    {
        var report = await context.Reports
            .Include(x => x.Accesses)
            .Include(x => x.AccessGroups)
            .Include(x => x.PredefinedReportColumnsConfigurations)
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        if (report is null || report.CompanyId != currentUserService.CompanyId.Value)
            throw new NotFoundException(nameof(report), request.Id);

        // This map replaces Accesses and AccessGroups with objects built from RoleAccesses and
        // GroupIds, and it leaves Id untouched.
        mapper.Map(request, report);
        
        SetPredefinedReportColumnsConfigurations(report, request);
        
        await context.SaveChangesAsync(cancellationToken);

        return report.Id;
    }

    private void SetPredefinedReportColumnsConfigurations(Report report, UpdatePredefinedReport command)
    {
        // For a report that is not predefined, the loaded column configurations stay as they are.
        if (!report.IsPredefined())
            return;

        var hiddenColumns = command.HiddenColumns;

        // Old rows are deleted in the context and also dropped from the navigation collection, so
        // only the rows added below remain.
        context.PredefinedReportColumnsConfiguration.RemoveRange(report.PredefinedReportColumnsConfigurations);
        report.PredefinedReportColumnsConfigurations.Clear();

        // A HiddenColumns value of any type not listed here, or null, matches no case and leaves
        // the report with no column configurations.
        switch (hiddenColumns)
        {
            case GetCreateReportViewModel.AttendanceListReportColumnsConfig config:
                SetProperties(config, report);
                break;
            case GetCreateReportViewModel.WorkTimeScheduleReportColumnsConfig config:
                SetProperties(config, report);
                break;
            case GetCreateReportViewModel.DelegationReportColumnsConfig config:
                SetProperties(config, report);
                break;
            case GetVacationPlanReport.VacationPlanReportColumnsConfig config:
                SetProperties(config, report);
                break;
            case GetCreateReportViewModel.NewsEngagementReportColumnsConfig config:
                SetProperties(config, report);
                break;
        }
    }

    private static void SetProperties<T>(T config, Report report) where T: GetCreateReportViewModel.IReportColumnsVisibility
    {
        // Each name and value that the iterator passes becomes one configuration row. The value is
        // unboxed to bool, so a value that is not a bool throws.
        PropertyIterator.IterateProperties(config, (name, value, _) => { report.PredefinedReportColumnsConfigurations.Add(new PredefinedReportColumnsConfiguration
        {
            ColumnName = name, Hidden = (bool)value
        }); });
    }
}
