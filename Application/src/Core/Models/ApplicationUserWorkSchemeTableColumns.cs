/*
 * Pairs static translation keys with short column codes for a work scheme table.
 */
using Domain.Helpers;

namespace Application.Core.Models;

public static class ApplicationUserWorkSchemeTableColumns
{
    /// <summary>
    /// The expression body builds a new list of five pairs on each read, so a caller that changes
    /// the list does not affect later reads.
    /// </summary>
    public static List<(StaticTranslations.Keys, string)> TableColumns =>
    [
        (StaticTranslations.Keys.PatternPeriodTotalHoursToWorkPeriod, "NO"),
        (StaticTranslations.Keys.PatternPeriodTotalHoursToWorkMonth, "NM"),
        (StaticTranslations.Keys.PatternPeriodLeftHours, "POZ"),
        (StaticTranslations.Keys.PatternPeriodHoursOverTheLimit, "PRZ"),
        (StaticTranslations.Keys.PatternPeriodHolidays, "Ś"),
    ];
}
