/*
 * Answers questions about a user's groups, roles, extra permissions and work schemes. Permissions
 * come from every role's Permissions plus AdditionalPerms. InRole compares them as stored, while
 * GetUserPermissions and UserHasPermission first map each one through AuthRoles.FindRoleKey.
 * GetDepartment, GetDepartmentId and Profiles all rely on the first group flagged Worker or
 * WorkerErp. GetSchemeTooltip picks a scheme through GetScheme and renders it as translated lines.
 */
using Application.Core.Authorization;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Domain.StringBuilderPools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Application.Core.Models.Dto;

public class ApplicationUserShortModel
{
    public string Id { get; set; }
    public string DisplayName { get; set; }
    public string Email { get; set; }
    public string PhoneNumber { get; set; }
    public bool Disabled { get; set; }
    public int? ErpId { get; set; }
    public List<GroupShortModel> Groups { get; set; }
    public List<RoleShortModel> Roles { get; set; }
    public List<string> AdditionalPerms { get; set; }
    public ICollection<ApplicationUserWorkScheme> WorkSchemes { get; set; }

    /// <summary>
    /// The main profile is the worker group that GetDepartment also reads.
    /// </summary>
    public ApplicationUserProfilesModel Profiles => new() { HasMainProfile = GetDepartmentModel() != null };

    /// <summary>
    /// The collections start empty so that a new instance can be iterated by InRole and
    /// GetUserPermissions.
    /// </summary>
    public ApplicationUserShortModel()
    {
        Groups = [];
        Roles = [];
        AdditionalPerms = [];
        WorkSchemes = [];
    }

    public bool InRole(string permissionsToValidate)
    {
        return InRole([permissionsToValidate]);
    }

    /// <summary>
    /// Returns true at the first role permission or additional permission found in
    /// permissionsToValidate. Empty roles, empty extras or an empty argument give false.
    /// </summary>
    public bool InRole(ICollection<string> permissionsToValidate)
    {
        foreach (RoleShortModel role in Roles)
        {
            foreach (string claim in role.Permissions)
            {
                if (permissionsToValidate.Contains(claim))
                {
                    return true;
                }
            }
        }

        foreach (string claim in AdditionalPerms)
        {
            if (permissionsToValidate.Contains(claim))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Keeps the schemes whose BillingPeriodStartDate is on or before date and orders them by
    /// latest start, then by highest Id. It then returns the first one for companyId, or null. For
    /// example, schemes for the company starting in January and March give the January one for a
    /// date in February.
    /// </summary>
    public ApplicationUserWorkScheme GetScheme(Guid companyId, DateTime date)
    {
        return WorkSchemes
            .Where(s => date >= s.BillingPeriodStartDate)
            .OrderByDescending(c => c.BillingPeriodStartDate)
            .ThenByDescending(c => c.Id)
            .FirstOrDefault(s => s.CompanyId == companyId);
    }

    /// <summary>
    /// Returns an empty string when no scheme applies. Otherwise the result starts with a blank
    /// line, followed by a line for the billing period and one line each for the daily norm, the
    /// daily limit and the weekly norm.
    /// </summary>
    public string GetSchemeTooltip(Guid companyId, string language, DateTime month,
        ErpSystemSettings erpSystemSettings)
    {
        ApplicationUserWorkScheme scheme = GetScheme(companyId, month);
        if (scheme is null)
        {
            return string.Empty;
        }

        using PooledStringBuilder psb = StringBuilderPool.Acquire();
        StringBuilder sb = psb.Builder;
        sb.AppendLine();

        string schema =
            $"{StaticTranslations.Translate(StaticTranslations.Keys.WorkingTimeStandard, erpSystemSettings, language)}: {(int)scheme.BillingPeriod} ({StaticTranslations.Translate(StaticTranslations.Keys.RodzajOkresuRozliczeniowego, erpSystemSettings, language)})";
        // The month is reduced to its first day before the scheme is asked for its period start,
        // so any day in the month gives the same period.
        DateTime? start = scheme.GetStartDateOfWorkSchemePeriod(month.GetFirstDayOfMonth());
        // The end is the start plus BillingPeriod months, minus one day. A three-month period
        // starting on the first of a month ends on the last day of the third month. When start is
        // null, no range is appended.
        DateTime? end = start?.AddMonths((int)scheme.BillingPeriod).AddDays(-1);
        if (start.HasValue)
        {
            schema += $" {start:yyyy-MM-dd} - {end:yyyy-MM-dd}";
        }

        sb.AppendLine(schema);
        sb.AppendLine(
            $"{StaticTranslations.Translate(StaticTranslations.Keys.NormaDobowaCzasuPracy, erpSystemSettings, language)}: {scheme.DailyNorm.MinutesToTime()}");
        sb.AppendLine(
            $"{StaticTranslations.Translate(StaticTranslations.Keys.MaksymalnaNormaDobowaCzasuPracy, erpSystemSettings, language)}: {scheme.DailyLimit.MinutesToTime()}");
        sb.AppendLine(
            $"{StaticTranslations.Translate(StaticTranslations.Keys.SredniotygodniowaNormaCzasuPracy, erpSystemSettings, language)}: {scheme.WeeklyNorm.MinutesToTime()}");

        return sb.ToString();
    }

    /// <summary>
    /// When several groups carry either flag, the order of Groups decides which one is used.
    /// </summary>
    private GroupShortModel GetDepartmentModel()
    {
        return Groups.FirstOrDefault(c => c.Worker || c.WorkerErp);
    }

    public string GetDepartment()
    {
        return GetDepartmentModel()?.GroupName;
    }

    public int? GetDepartmentId()
    {
        return GetDepartmentModel()?.GroupId;
    }

    /// <summary>
    /// Rebuilds the full mapped list on every call, so perm must be in the form that
    /// AuthRoles.FindRoleKey returns, unlike the argument to InRole.
    /// </summary>
    public bool UserHasPermission(string perm)
    {
        List<string> claims = GetUserPermissions();
        return claims.Contains(perm);
    }


    /// <summary>
    /// Concatenates each role's permissions and then AdditionalPerms, keeping any duplicates, and
    /// maps each entry through AuthRoles.FindRoleKey.
    /// </summary>
    public List<string> GetUserPermissions()
    {
        List<string> claims = [];
        foreach (RoleShortModel role in Roles)
        {
            claims.AddRange(role.Permissions);
        }

        claims.AddRange(AdditionalPerms);

        return claims.Select(c => AuthRoles.FindRoleKey(c))
            .ToList();
    }
}

/// <summary>
/// Marks a group as the department when Worker or WorkerErp is set.
/// </summary>
public class GroupShortModel : ApplicationUserGroupStructureDto
{
    public string GroupName { get; set; }
    public bool Worker { get; set; }
    public bool WorkerErp { get; set; }
}

public class ApplicationUserProfilesModel
{
    public bool HasMainProfile { get; set; }
}

/// <summary>
/// Adds to the role the permission strings that InRole and GetUserPermissions read, starting empty.
/// </summary>
public class RoleShortModel : ApplicationUserRoleStructureDto
{
    public List<string> Permissions { get; set; }

    public RoleShortModel()
    {
        Permissions = [];
    }
}
