/*
 * Copies a periodic pattern definition onto a PatternPeriod entity and tests whether they match.
 * ImportValues replaces the name and the period days. EqualsKiPDefinition compares the name, the
 * day count, and each day's position and pattern day id after sorting both sides.
 */
using System.Linq;
using Application.Core.Models;
using Domain;

namespace Application.DomainExtensions;

public static class PatternPeriodExtensions
{
    /// <summary>
    /// Wczytywanie danych z żądania w przypadku edycji
    /// </summary>
    public static void ImportValues(this PatternPeriod period, WorkTimePeriodicPatternDefinition source)
    {
        if (period.Name != source.Name)
        {
            period.Name = source.Name;
        }

        period.Days.Clear();
        foreach (var day in source.DayPatterns)
        {
            // Entries with neither an id nor a referenced day are skipped and get no period day.
            if (day.PatternDayId.HasValue || day.PatternDayReference != null)
            {
                var patternDay = new PatternPeriodPatternDay
                {
                    Index = day.Position,
                    PatternDayId = day.PatternDayId ?? default,
                    PatternDay = day.PatternDayReference,
                    Guid = System.Guid.NewGuid()
                };

                period.Days.Add(patternDay);
            }
        }
    }

    public static bool EqualsKiPDefinition(this PatternPeriod period, WorkTimePeriodicPatternDefinition src)
    {
        if (period.Name != src.Name)
        {
            return false;
        }

        // This count covers all source entries, including ones ImportValues skips.
        if (period.Days.Count != src.DayPatterns.Count)
        {
            return false;
        }

        // Both sides are sorted, so the loop pairs the nth lowest Index with the nth lowest
        // Position.
        var dest = period.Days.OrderBy(x => x.Index);
        var source = src.DayPatterns.OrderBy(x => x.Position);

        using var destEnumerator = dest.GetEnumerator();
        using var sourceEnumerator = source.GetEnumerator();

        for (int i = 0; i < period.Days.Count; i++)
        {
            destEnumerator.MoveNext();
            sourceEnumerator.MoveNext();

            var periodDay = destEnumerator.Current;
            var patternDay = sourceEnumerator.Current;

            if (periodDay?.Index != patternDay?.Position)
            {
                return false;
            }

            if (periodDay?.PatternDayId != patternDay?.PatternDayId)
            {
                return false;
            }
        }

        return true;
    }
}
