/*
 * Turns a requested set of time ranges into a pattern period. It can check whether a pattern day's
 * time definitions already match the ranges. It can also build a one-day pattern copied from a
 * source pattern's first day, and reuse an equal pattern from a shared list when one exists. The
 * caller's list grows with each new pattern, so later calls against the same list can find earlier
 * results.
 */
using Application.Core.Exceptions;
using Application.Core.Repositories.Calendar;
using Application.CaApplication.PatternPeriods.Commands;
using Domain;
using Domain.Enums;

namespace Application.CaApplication.PatternPeriods;

internal static class PatternPeriodTimeDefinitionResolver
{
    /// <summary>
    /// Sorts the definitions by start time and compares them pairwise, in order, with the requested
    /// ranges. A missing work time counts as zero, so it only matches a range whose work time is
    /// zero.
    /// </summary>
    internal static bool CanUsePatternDirectly(IEnumerable<PatternDayTimeDefinition> patternDayTimeDefinitions, ChangeSchedulesTimeDefinition changeSchedulesTimeDefinition)
    {
        return patternDayTimeDefinitions
            .OrderBy(x => x.StartTime)
            .Select(x => new ChangeSchedulesTimeDefinition.TimeRange(
                TimeOnly.FromTimeSpan(x.StartTime),
                TimeOnly.FromTimeSpan(x.EndTime),
                x.Break,
                TimeSpan.FromTicks(x.TryGetWorkTimeTicks() ?? 0)))
            .SequenceEqual(changeSchedulesTimeDefinition.TimeRanges);
    }

    internal static PatternPeriod ResolvePatternByTimeDefinition(
        PatternPeriod sourcePattern,
        ChangeSchedulesTimeDefinition timeDefinition,
        IList<PatternPeriod> allPatterns)
    {
        var candidatePattern = BuildPatternFromTimeDefinition(sourcePattern, timeDefinition);
        // A match needs both hashes present, then equal hashes and p == candidate. If either hash
        // is null, no existing pattern can match.
        var existingPattern = allPatterns.FirstOrDefault(p =>
            p.Hash.HasValue && candidatePattern.Hash.HasValue
                ? p.Hash == candidatePattern.Hash && p == candidatePattern
                : false);

        if (existingPattern is not null)
        {
            return existingPattern;
        }

        // Adds the new pattern to the caller's list, so a repeated request against the same list
        // returns this instance.
        allPatterns.Add(candidatePattern);
        return candidatePattern;
    }

    internal static PatternPeriod BuildPatternFromTimeDefinition(
        PatternPeriod source,
        ChangeSchedulesTimeDefinition changeSchedulesTimeDefinition)
    {
        // The lowest-indexed day is the template. A pattern with no days, or whose first day has
        // no pattern day, throws.
        var sourceDay = source.Days
            .OrderBy(x => x.Index)
            .FirstOrDefault()?.PatternDay;

        if (sourceDay is null)
        {
            throw new SepException("Source day is empty");
        }

        // Throws when the template day has no time definitions.
        var timeDefinition = sourceDay.TimeDefinitions
            .FirstOrDefault();

        if (timeDefinition is null)
        {
            throw new SepException("Source time definition is empty");
        }

        // Each range keeps its position as Index; for example, the second range gets Index 1.
        var newTimeDefinitions = changeSchedulesTimeDefinition.TimeRanges
            .Select((x, index) => new PatternDayTimeDefinition
            {
                StartTime = x.StartTime.ToTimeSpan(),
                EndTime = x.EndTime.ToTimeSpan(),
                Index = index,
                OnlyWorkTime = false,
                Break = x.IsBreak,
                WorkTimeTicks = x.WorkTime.Ticks,
                BelongsToWorkTime = ScheduleBelongs.Zero
            })
            .ToList();

        var newPatternName = GetNewPatternName(newTimeDefinitions, changeSchedulesTimeDefinition.CustomName);

        var newPattern = new PatternPeriod
        {
            CompanyId = source.CompanyId,
            Name = newPatternName,
            CreatedDate = DateTime.Now,
            ErpId = source.ErpId,
            IsActive = true,
            Days =
            [
                new PatternPeriodPatternDay
                {
                    Guid = Guid.NewGuid(),
                    Index = 0,
                    PatternDay = new PatternDay(source.CompanyId)
                    {
                        Name = newPatternName,
                        ErpId = sourceDay.ErpId,
                        Color = sourceDay.Color,
                        BackgroundColor = sourceDay.BackgroundColor,
                        Holiday = sourceDay.Holiday,
                        Sunday = sourceDay.Sunday,
                        DayOff = sourceDay.DayOff,
                        DisableErpUpdate = sourceDay.DisableErpUpdate,
                        ShowOnAdditional = sourceDay.ShowOnAdditional,
                        TimeDefinitions = newTimeDefinitions.ToList(),
                    }
                }
            ]
        };

        // The hash is computed only after the days and definitions are set, so it covers the whole
        // aggregate that the lookup compares.
        newPattern.CalculateHashFromAggregate();

        return newPattern;
    }

    /// <summary>
    /// A non-blank custom name wins. Otherwise a fixed default name is picked by whether the list
    /// is empty or any definition is a break.
    /// </summary>
    private static string GetNewPatternName(List<PatternDayTimeDefinition> timeDefinitions, string? customName = null)
    {
        if (!string.IsNullOrWhiteSpace(customName))
        {
            return customName;
        }

        if (timeDefinitions == null || timeDefinitions.Count == 0)
        {
            return "Dzień wolny";
        }

        var hasBreak = timeDefinitions.Any(x => x.Break);

        return hasBreak ? "Dzień roboczy z przerwą" : "Dzień roboczy";
    }
}
