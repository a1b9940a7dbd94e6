/*
 * Turns calendar days into display text. GetTranslationKeys gathers each distinct, non-blank day
 * name and event name as lookup keys. BuildScheduleDescription takes a dictionary of translations
 * and writes the user name, then the day name, the event name and its hours. A name missing from
 * the dictionary is shown as its raw key. The text is built in a StringBuilder taken from a pool
 * and held by a using declaration.
 */
using System.Text;

using Domain;
using Domain.Helpers;
using Domain.StringBuilderPools;

namespace Application.Extensions;

public static class CalendarDayExtensions
{
    public static List<string> GetTranslationKeys(this IEnumerable<CalendarDay> calendarDays)
    {
        // Each day adds both of its names. Blank names are dropped and duplicates across days
        // collapse, so each key appears once.
        return calendarDays
            .SelectMany(cd => new[] { cd.ScheduleDayName, cd.ScheduleEventName })
            .Where(key => !string.IsNullOrWhiteSpace(key))
            .Distinct()
            .ToList();
    }

    extension(CalendarDay calendarDay)
    {
        public string BuildScheduleDescription(string userDisplayName, IReadOnlyDictionary<string, string>? translations = null)
        {
            using PooledStringBuilder poolBuilder = StringBuilderPool.Acquire();
            StringBuilder builder = poolBuilder.Builder;

            string? translatedDayName = GetTranslatedValue(calendarDay.ScheduleDayName, translations);

            builder.Append(userDisplayName);

            string? translatedEventName = GetTranslatedValue(calendarDay.ScheduleEventName, translations);

            // The day name is shown only when it is non-blank and does not already contain the
            // event name. For example, day "Holiday shift" with event "Holiday" hides the day
            // name, so the event follows the user name directly.
            bool hasRelevantDayName = CheckDayNameRelevance(translatedDayName, translatedEventName);

            if (hasRelevantDayName)
            {
                builder.Append(": ");
                // AppendLine puts the event name, if any, on the next line without a ": " prefix.
                // The result looks like "User: Day", a line break, then "Event: 08:00 - 16:00".
                builder.AppendLine(translatedDayName);
            }

            if (!string.IsNullOrWhiteSpace(translatedEventName))
            {
                if (!hasRelevantDayName)
                {
                    builder.Append(": ");
                }

                builder.Append(translatedEventName);

                // A work-time-only day shows the total hours from the tick count. Otherwise a
                // start-end range appears only when both ends exist. With neither, the text ends
                // at the event name with no line break.
                if (calendarDay.ScheduleOnlyWorkTime)
                {
                    builder.Append(": ");
                    builder.AppendLine(TimeSpan.FromTicks(calendarDay.ScheduleWorkHoursTicks).ToShortTime());
                }
                else if (calendarDay.ScheduleStart != null && calendarDay.ScheduleEnd != null)
                {
                    builder.Append(": ");
                    builder.Append(calendarDay.ScheduleStart.ToShortTime());
                    builder.Append(" - ");
                    builder.AppendLine(calendarDay.ScheduleEnd.ToShortTime());
                }
            }

            return builder.ToString();
        }
    }

    private static bool CheckDayNameRelevance(string? translatedDayName, string? translatedEventName)
    {
        return !string.IsNullOrWhiteSpace(translatedDayName) &&
               (
                   string.IsNullOrWhiteSpace(translatedEventName) ||
                   !translatedDayName.Contains(translatedEventName, StringComparison.Ordinal)
               );
    }

    private static string? GetTranslatedValue(string? key, IReadOnlyDictionary<string, string>? translations)
    {
        // Blank keys come back unchanged, so null stays null and the caller's blank checks skip
        // them.
        if (string.IsNullOrWhiteSpace(key))
        {
            return key;
        }

        if (translations is not null && translations.TryGetValue(key, out string? translated))
        {
            return translated;
        }

        return key;
    }
}
