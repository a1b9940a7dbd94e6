/*
 * Falls back to "pl" when the user has no LastUsedLanguage.
 */
using Domain;

namespace Application.Extensions;

public static class ApplicationUserExtensions
{
    public static string GetPreferredLanguage(this ApplicationUser user) =>
        user.LastUsedLanguage ?? "pl";
}
