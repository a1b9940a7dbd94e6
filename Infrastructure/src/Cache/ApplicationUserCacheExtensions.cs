using System.Reflection;
using Domain;

namespace Infrastructure.Cache;

/// <summary>
/// User helpers of the user cache.
/// </summary>
internal static class ApplicationUserCacheExtensions
{
    private static readonly PropertyInfo[] CopiedProperties = typeof(ApplicationUser)
        .GetProperties(BindingFlags.Public | BindingFlags.Instance)
        .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
        .ToArray();

    /// <summary>
    /// The users with a membership row in the company; with skipDisabled, only where that row is
    /// not disabled.
    /// </summary>
    public static IEnumerable<ApplicationUser> GetByCompanyId(this IEnumerable<ApplicationUser> users, Guid companyId, bool skipDisabled = false)
        => users.Where(u => u.ApplicationUserCompany.Any(c => c.CompanyId == companyId && (!skipDisabled || !c.Disabled)));

    /// <summary>
    /// Copies every settable property of the user onto target, so the cached instance takes the new
    /// values in place.
    /// </summary>
    public static void CopyTo(this ApplicationUser source, ApplicationUser target)
    {
        foreach (var property in CopiedProperties)
            property.SetValue(target, property.GetValue(source));
    }
}
