/*
 * Stores and reads CalendarDay entities through the injected context, and derives blocked dates
 * from user applications in the same context. Add only buffers new days; Complete adds them to the
 * context, saves all pending changes and empties the buffer. The blocked-date methods read without
 * tracking and reduce each matching application to the date part of its start.
 */
using System.Linq.Expressions;
using Application.Abstractions;
using Application.Core.Solid.CalendarDayEntities;
using Domain;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

internal sealed class CalendarDayRepository(IAppDbContext context) : ICalendarDayRepository
{
    private readonly DbSet<CalendarDay> _dbSet = context.Set<CalendarDay>();
    /// <summary>
    /// Days passed to Add wait here, and queries through this repository do not see them until
    /// Complete runs.
    /// </summary>
    private List<CalendarDay> _addedEntities = [];

    /// <summary>
    /// FirstOrDefaultAsync yields null when no day matches.
    /// </summary>
    public async Task<CalendarDay> Get(Expression<Func<CalendarDay, bool>> predicate)
        => await _dbSet.FirstOrDefaultAsync(predicate);
    public async Task<List<CalendarDay>> GetList(Expression<Func<CalendarDay, bool>> predicate)
        => await _dbSet.Where(predicate).ToListAsync();

    /// <summary>
    /// The query is deferred and unfiltered, so callers compose and run it themselves.
    /// </summary>
    public IQueryable<CalendarDay> GetQuery()
        => _dbSet.AsQueryable();

    public void Add(CalendarDay calendarDay)
        => _addedEntities.Add(calendarDay);

    public async Task<int> Complete()
    {
        if (_addedEntities.Count > 0)
        {
            await _dbSet.AddRangeAsync(_addedEntities);
        }
        // Saves every pending change in the context, not only the buffered days, and returns the
        // number of entries written.
        var result = await context.SaveChangesAsync();
        // The buffer is cleared only after the save returns, so a save that throws leaves it
        // filled.
        _addedEntities = [];
        return result;
    }
    
    /// <summary>
    /// Owners with no matching application are left out of the dictionary rather than mapped to an
    /// empty set.
    /// </summary>
    public async Task<Dictionary<string, HashSet<DateTime>>> GetBlockedDates(Guid companyId, DateTime startDate, DateTime endDate, List<string>? userIds = null, CancellationToken cancellationToken = default)
    {
        var query = context.UserApplications.AsQueryable();
        // A null list means every owner, while an empty list matches no owner and gives an empty
        // dictionary.
        if (userIds is not null)
        {
            query = query.Where(x => userIds.Contains(x.OwnerId));
        }
        
        // Only applications with overtime pickups or an overtime balance block a day. The lower
        // bound compares the stored StartDate, so a start at 00:00 on startDate counts. The upper
        // bound compares StartDate.Date, so any time on endDate, e.g. 14:00 that day, is included.
        var blockedDatesQuery = await query
            .AsNoTracking()
            .Where(x => x.CompanyId == companyId
                        && (x.UserApplicationOvertimeCollects.Any() || x.ApplicationOvertimeBalance != null)
                        && x.StartDate >= startDate.Date
                        && x.StartDate.Date <= endDate.Date)
            .GroupBy(x => x.OwnerId)
            .ToDictionaryAsync(
                x => x.Key,
                x => x.Select(u => u.StartDate.Date).ToHashSet(),
                cancellationToken);

        return blockedDatesQuery;
    }

    /// <summary>
    /// Gives an empty set when the owner has no matching application.
    /// </summary>
    public async Task<HashSet<DateTime>> GetBlockedDates(Guid companyId, DateTime startDate, DateTime endDate, string userId,
        CancellationToken cancellationToken = default)
    {
        // Like the overload above, this compares StartDate.Date, so every time on endDate is
        // included.
        return await context.UserApplications
            .AsNoTracking()
            .Where(x => x.CompanyId == companyId
                        && (x.UserApplicationOvertimeCollects.Any() || x.ApplicationOvertimeBalance != null)
                        && x.StartDate.Date  >= startDate.Date
                        && x.StartDate.Date <= endDate.Date
                        && x.OwnerId == userId)
            .Select(x => x.StartDate.Date)
            .ToHashSetAsync(cancellationToken);
    }
}
