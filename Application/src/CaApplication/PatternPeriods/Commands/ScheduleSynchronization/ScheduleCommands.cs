/*
 * Declares request records for exporting a company's schedules, one scoped by region and returning
 * bool, one by date range, plus a break interval record.
 */
using Application.CaApplication.Imports.Dto;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using MediatR;

namespace Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;

/// <summary>
/// Region defaults to All and ExportSchedulesFirst to null, so a caller may supply only the company
/// id.
/// </summary>
public sealed record ExportSchedulesBeforeImportCommand(
    Guid CompanyId,
    SynchronizationRegion Region = SynchronizationRegion.All,
    bool? ExportSchedulesFirst = null) : ICommand<bool>;

public sealed record WorkHourBreak(TimeSpan StartTime, TimeSpan EndTime, TimeSpan WorkTime = default);

public sealed record ExportSchedulesCommand(
    Guid CompanyId,
    DateOnly StartDate,
    DateOnly EndDate) : IRequest<Result>;
