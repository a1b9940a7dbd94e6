/*
 * Loads pattern periods as split queries together with their days, each day's pattern day and that
 * day's time definitions, so callers get the whole aggregate.
 */
using Domain;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.PatternPeriods;

public static class PatternPeriodExtensions
{
    public static IQueryable<PatternPeriod> GetWholePattern(this DbSet<PatternPeriod> context)
    {
        return context.AsSplitQuery()
            .Include(x => x.Days)
            .ThenInclude(x => x.PatternDay)
            .ThenInclude(x => x.TimeDefinitions);
    }
}
