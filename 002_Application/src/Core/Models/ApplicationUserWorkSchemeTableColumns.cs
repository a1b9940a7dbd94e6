using Domain.Helpers;

namespace Application.Core.Models;

public static class ApplicationUserWorkSchemeTableColumns
{
    /// <summary>
    /// A new list is built on every read, so callers cannot change the shared column set.
    /// </summary>
    public static List<(StaticTranslations.Keys, string)> TableColumns =>
    [
        (StaticTranslations.Keys.EmployeeNumber, "NO"),
        (StaticTranslations.Keys.DisplayName, "NM"),
        (StaticTranslations.Keys.Monday, "POZ"),
        (StaticTranslations.Keys.Thursday, "PRZ"),
        (StaticTranslations.Keys.Saturday, "Ś"),
    ];
}
