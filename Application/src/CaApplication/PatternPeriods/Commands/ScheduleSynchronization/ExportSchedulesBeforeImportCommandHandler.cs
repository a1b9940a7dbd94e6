using System;
using Application.Abstractions;
using Application.Core;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;

/// <summary>
/// Exports all properly-assigned schedules to the ERP DB before an ERP import runs.
///
/// Runs only when company.UseErp=true, the import includes schedules, and
/// company.ErpSkipExportSchedulesBeforeImport=false (unless the caller overrides it).
/// The export itself is done by ICalendarRepository.ExportPatterns.
/// </summary>
public sealed class ExportSchedulesBeforeImportCommandHandler : ICommandHandler<ExportSchedulesBeforeImportCommand, bool>
{
    private readonly IAppDbContext _context;
    private readonly ICalendarRepository _calendarRepository;
    private readonly ILogger<ExportSchedulesBeforeImportCommandHandler> _logger;

    public ExportSchedulesBeforeImportCommandHandler(
        IAppDbContext context,
        ICalendarRepository calendarRepository,
        ILogger<ExportSchedulesBeforeImportCommandHandler> logger)
    {
        _context = context;
        _calendarRepository = calendarRepository;
        _logger = logger;
    }

    /// <summary>
    /// Success(false) means the export was skipped, Success(true) means it ran, and Failure means
    /// the company was missing or the export failed.
    /// </summary>
    public async Task<Result<bool>> Handle(ExportSchedulesBeforeImportCommand request, CancellationToken cancellationToken)
    {
        var company = await _context.Companies
            .FirstOrDefaultAsync(c => c.Id == request.CompanyId, cancellationToken);

        // An unknown company is the only precondition treated as an error; every skip below is a
        // success.
        if (company == null)
        {
            return Result<bool>.Failure("Company not found");
        }

        if (!company.UseErp)
        {
            return Result<bool>.Success(false);
        }

        // Skips the export when the import for this region will not bring schedules, so schedules
        // are not written to the ERP for nothing.
        if (!company.WillImportSchedules(request.Region))
        {
            return Result<bool>.Success(false);
        }

        // Caller may explicitly override; fall back to company setting (default false = run the export).
        bool shouldExport = request.ExportSchedulesFirst ?? !company.ErpSkipExportSchedulesBeforeImport;
        // A caller value of false skips the export even when the company setting would run it, and
        // true runs it even when the company opts out.
        if (!shouldExport)
        {
            return Result<bool>.Success(false);
        }

        _logger.LogInformation("Exporting pending schedules before import for company {CompanyId}", request.CompanyId);

        var exportResult = await _calendarRepository.ExportPatterns(company);
        // Only the first error of the export is passed on; any others are dropped.
        if (exportResult.Failed)
        {
            return Result<bool>.Failure(exportResult.FirstError);
        }

        return Result<bool>.Success(true);
    }
}
