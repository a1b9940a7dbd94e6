/*
 * Contract for collecting per-user work hours over a company's date range for export, optionally
 * requiring an ERP id and filtering by synchronization status.
 */
using Domain;

namespace Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;

public interface IExportSchedulesService
{
    Task<List<UserWorkHoursModel>> GetWorkHoursToExportAsync(Guid companyId, DateOnly startDate, DateOnly endDate,
        bool requireErpId, ErpSynchronizationStatus? synchronizationStatus = null,
        CancellationToken cancellationToken = default);
}
