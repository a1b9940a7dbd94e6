/*
 * Builds a user's timesheet view for a company, with the date optional.
 */
using Application.Controllers.ViewModels;

namespace Application.Core.Repositories.Timesheet;

public interface ITimesheetRepository
{
    Task<TimesheetViewModel> Get(string userId, Guid companyId, DateOnly? dateOnlyParam = null);
}
