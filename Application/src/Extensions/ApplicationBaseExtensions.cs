/*
 * Collects the distinct, non-blank Name values of the given applications into one list, for use as
 * translation keys.
 */
using System.Collections.Generic;
using Domain;

namespace Application.Extensions;

public static class ApplicationBaseExtensions
{
    public static List<string> GetTranslationKeys(this IEnumerable<ApplicationBase> applications)
         => applications
            .SelectMany(app => new[] { app.Name })
            .Where(key => !string.IsNullOrWhiteSpace(key))
            .Distinct()
            .ToList();
}
