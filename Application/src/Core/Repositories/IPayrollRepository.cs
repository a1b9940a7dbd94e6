/*
 * Imports payroll values for a company over a date range, optionally tied to a queue job and a
 * user, and clears values by arguments.
 */
using Application.Controllers;
using Application.Core.Models;

namespace Application.Core.Repositories;

public interface IPayrollRepository
{
    Task<ImportResponseModel> ImportPayrollValues(Guid companyId, DateTime startDate, DateTime endDate,
        Guid? queueJobId = null, string currentUserId = null);

    Task ClearValues(Guid companyId, ImportPayrollArgs args);
}
