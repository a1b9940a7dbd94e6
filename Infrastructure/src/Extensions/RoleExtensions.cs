using Domain.ApplicationModel;

namespace Infrastructure;

internal static class RoleExtensions
{
    /// <summary>
    /// The roles without the worker role (shortcut "pracownik").
    /// </summary>
    public static IEnumerable<ApplicationRoleShort> SkipWorkerRole(this IEnumerable<ApplicationRoleShort> roles)
        => roles.Where(r => r.Shortcut != "pracownik");
}
