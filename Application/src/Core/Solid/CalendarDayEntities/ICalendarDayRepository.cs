/*
 * Declares data access for calendar days: adding, predicate-based queries, a raw IQueryable,
 * saving through Complete, and blocked-date lookups for one or many users.
 */
using System.Linq.Expressions;
using Domain;

namespace Application.Core.Solid.CalendarDayEntities;

public interface ICalendarDayRepository
{
    void Add(CalendarDay calendarDay);
    Task<List<CalendarDay>> GetList(Expression<Func<CalendarDay, bool>> predicate);
    Task<CalendarDay?> Get(Expression<Func<CalendarDay, bool>> predicate);
    IQueryable<CalendarDay> GetQuery();
    Task<int> Complete();
    /// <summary>
    /// The result is keyed by user id. userIds defaults to null, while the single-user overload
    /// returns just one set of dates.
    /// </summary>
    Task<Dictionary<string, HashSet<DateTime>>> GetBlockedDates(Guid companyId, DateTime startDate, DateTime endDate,
        List<string>? userIds = null, CancellationToken cancellationToken = default);

    Task<HashSet<DateTime>> GetBlockedDates(Guid companyId, DateTime startDate, DateTime endDate,
        string userId, CancellationToken cancellationToken = default);
}
