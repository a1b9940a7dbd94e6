/*
 * Per-company maintenance: removes imported work times from a date, removes rejected applications,
 * and recalculates overtime collected from one user's applications over a date range.
 */
using System.Threading.Tasks;

namespace Application.Core.Service;

public interface IServiceManager
{
    Task RemoveImportedWorkTimes(Guid companyId, DateTime startDate);
    Task RemoveRejectedApplications(Guid companyId, DateTime? startDate = null);
    Task RecalculateOvertimeCollectFromUserApplications(DateOnly startDate, DateOnly endDate, Guid companyId,
        string userId, CancellationToken cancellationToken);
}
