/*
 * Returns the calendar day of one user on one date within a company.
 */
using Domain;

namespace Application.Core.Repositories.Calendar;

public interface IScheduleService
{
    Task<CalendarDay> Get(Guid companyId, DateTime day, string userId);
}
