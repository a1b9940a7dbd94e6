/*
 * A cached user with per-company emails, roles and extra permissions; all three collections are
 * empty after construction. Every lookup is a linear LINQ scan over these collections.
 */
using Application.Core.Models.Dto;
using System.Text.Json.Serialization;

namespace Application.Core.Solid.UserEntities;

/// <summary>
/// Used only to cache users!
/// </summary>
public class CacheUser
{
    public string Id { get; set; }
    public string DisplayName { get; set; }
    public ICollection<CacheUserCompany> Companies { get; set; }
    public ICollection<CacheUserRole> Roles { get; set; }
    public ICollection<CacheUserAdditionalPerm> AdditionalPerms { get; set; }

    public CacheUser()
    {
        Roles = new List<CacheUserRole>();
        Companies = new List<CacheUserCompany>();
        AdditionalPerms = new List<CacheUserAdditionalPerm>();
    }

    /// <summary>
    /// Returns null when the user has no entry for that company.
    /// </summary>
    public string GetEmail(Guid companyId) =>
        Companies.FirstOrDefault(c => c.CompanyId == companyId)?.Email;

    /// <summary>
    /// Check if user is in role
    /// </summary>
    public bool InRole(int roleId)
    {
        // Company is ignored here: a matching role id in any company counts.
        return Roles.Any(r => r.RoleId == roleId);
    }

    /// <summary>
    /// perm is lowercased before the case-sensitive comparisons, so stored values match only if
    /// they are lowercase. A hit in either the roles or the additional perms for that company is
    /// enough.
    /// </summary>
    public bool InRole(string perm, Guid companyId)
    {
        perm = perm.ToLower();
        return Roles.Any(val => val.CompanyId == companyId && val.Perms.Contains(perm)) ||
               AdditionalPerms.Any(val => val.CompanyId == companyId && val.Perm == perm);
    }
}

public class CacheUserCompany
{
    public Guid CompanyId { get; set; }
    public string Email { get; set; }
    public bool Disabled { get; set; }
}
