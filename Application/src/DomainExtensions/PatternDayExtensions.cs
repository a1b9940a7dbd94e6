/*
 * Copies a work-time day pattern definition onto a PatternDay entity and tests whether the two
 * already match. ImportValues overwrites the name, colours, ERP temp flag and day-off flag and
 * rebuilds the time definitions from the source work times. EqualsKiPDefinition compares the same
 * values, except the break flag and index.
 */
using System.Linq;
using Application.Core.Models;
using Domain;

namespace Application.DomainExtensions;

public static class PatternDayExtensions
{
    /// <summary>
    /// Wczytywanie danych z żądania w przypadku edycji
    /// </summary>
    public static void ImportValues(this PatternDay day, WorkTimeDayPatternDefinition source)
    {
        if (day.Name != source.Name)
        {
            day.Name = source.Name;
        }

        day.ErpTemp = source.Temp;
        day.Color = source.FontColor;
        day.BackgroundColor = source.BackgroundColor;
        // A day with no work time entries counts as a day off.
        day.DayOff = source.WorkTime.Count == 0;

        // Existing definitions are dropped, so the entity ends up with one definition per source
        // work time, in source order.
        day.TimeDefinitions.Clear();

        // Index is the position in the source list, so two work times give indexes 0 and 1.
        var column = 0;
        foreach (var patternTime in source.WorkTime)
        {
            var timeDefinition = new PatternDayTimeDefinition
            {
                Index = column,
                StartTime = patternTime.StartTime,
                EndTime = patternTime.FinishTime,
                WorkTimeTicks = patternTime.WorkTimeTicks,
                BelongsToWorkTime = patternTime.Belong,
                Break = patternTime.IsBreak()
            };

            day.TimeDefinitions.Add(timeDefinition);

            column += 1;
        }
    }

    public static bool EqualsKiPDefinition(this PatternDay day, WorkTimeDayPatternDefinition src)
    {
        if (day.ErpTemp != src.Temp)
        {
            return false;
        }

        if (day.Name != src.Name)
        {
            return false;
        }

        if (day.Color != src.FontColor)
        {
            return false;
        }

        if (day.BackgroundColor != src.BackgroundColor)
        {
            return false;
        }

        // Day-off is derived the same way as in ImportValues, from an empty work time list.
        var dayOff = src.WorkTime.Count == 0;
        if (day.DayOff != dayOff)
        {
            return false;
        }

        if (day.TimeDefinitions.Count != src.WorkTime.Count)
        {
            return false;
        }

        // Definitions are paired with work times by list position, not by Index; the count check
        // above rules out a length mismatch.
        for (var i = 0; i < day.TimeDefinitions.Count; i++)
        {
            var definition = day.TimeDefinitions[i];
            var workTime = src.WorkTime[i];

            if (definition.StartTime != workTime.StartTime)
            {
                return false;
            }

            if (definition.EndTime != workTime.FinishTime)
            {
                return false;
            }

            if (definition.WorkTimeTicks != workTime.WorkTimeTicks)
            {
                return false;
            }

            if (definition.BelongsToWorkTime != workTime.Belong)
            {
                return false;
            }
        }

        return true;
    }
}
