/*
 * Extension methods that attach fixed eager-loading graphs to Entity Framework Core queries, one
 * for Domain.Application and one for ApplicationUser. They only compose the query, and nothing
 * runs until the caller enumerates it. Both end with AsSplitQuery, so EF Core loads the included
 * collections with separate SQL statements rather than one wide join. This avoids multiplying rows
 * when many collections are loaded together.
 */
using System.Linq;
using Domain;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Common.Extensions
{
    public static class QueryableDbContextExtensions
    {
        /// <summary>
        /// Each Include starts again from the application, and ThenInclude walks one level deeper
        /// along that path. For example, the multiple-create configurations path reaches each
        /// configuration's application, then that application's category, then the category's
        /// company. Includes are dropped if the caller later projects to a type other than the
        /// entity.
        /// </summary>
        public static IQueryable<Domain.Application> GetQueryDomain(this IQueryable<Domain.Application> query)
        {
            return query
                .Include(c => c.ResourcesSkippingApplicationRequirement)
                .Include(c => c.DecisionUserDataPreviews)
                .Include(x => x.BonusConfiguration)
                .Include(c => c.RoleCreationRestrictions)
                .Include(c => c.RoleCreationPermits)
                .Include(c => c.OnlyInitialAcceptationRoles)
                .Include(c => c.CrossAllowedGroups)
                .Include(c => c.Category)

                .Include(c => c.ApplicationMultipleCreateConfigurations)
                .ThenInclude(c => c.Application)
                .ThenInclude(c => c.Category)
                .ThenInclude(c => c.Company)

                .Include(c => c.ApplicationMultipleCreateConfigurationsParents)
                .Include(c => c.HrEventDefinition)
                .ThenInclude(c => c.Conflicts)
                .Include(c => c.AttachmentDefinitions)
                .ThenInclude(c => c.Roles)

                .Include(c => c.ApplicationRelatedBalances)

                .Include(c => c.HrItems)
                .ThenInclude(x => x.Attributes)

                .Include(c => c.DelegationDiets)
                .Include(c => c.DelegationKmAmounts)

                .Include(c => c.AcceptanceQueue)
                .Include(c => c.AcceptanceRolePath)
                .ThenInclude(c => c.Role)
                .Include(c => c.WorkTimeAcceptanceQueue)
                .Include(c => c.WorkTimeAcceptanceRolePath)

                .Include(c => c.AdditionalAcceptanceQueue)
                .Include(c => c.AdditionalAcceptanceRolePath)
                .ThenInclude(c => c.Role)

                .Include(c => c.GroupVisibility)
                .Include(c => c.RoleVisibility)
                .AsSplitQuery()
                .AsQueryable();
        }

        /// <summary>
        /// Loads the user's tokens, roles with their permissions' identity roles, groups, replaced
        /// users, foreign ids, contact values, companies and work schemes. EF Core merges paths
        /// listed twice, such as ReplacesUsers and ApplicationRoleApplicationUser, into one
        /// navigation load. As a result, the second ReplacesUsers entry only adds UserCompany to
        /// the replaced users already loaded.
        /// </summary>
        public static IQueryable<ApplicationUser> WithCacheReferences(this IQueryable<ApplicationUser> query)
        {
            return query
                .Include(c => c.PushDeviceTokens)
                .Include(c => c.AdditionalRoles)
                .ThenInclude(c => c.IdentityRole)

                .Include(c => c.ApplicationRoleApplicationUser)
                .ThenInclude(c => c.ApplicationRole)
                .ThenInclude(c => c.ApplicationRolePermission)
                .ThenInclude(c => c.IdentityRole)

                .Include(c => c.ReplacesUsers)
                .ThenInclude(c => c.Groups)

                .Include(c => c.ApplicationRoleApplicationUser)

                .Include(c => c.ForeignIds)
                .Include(c => c.Groups)
                .ThenInclude(c => c.Group)
                .Include(c => c.HrComponentContactUsers)
                .ThenInclude(c => c.Values)
                .ThenInclude(c => c.HrComponentDictionaryValue)

                .Include(c => c.ApplicationUserCompany)
                .Include(c => c.WorkSchemes)
                .Include(c => c.ReplacesUsers)
                .ThenInclude(c => c.UserCompany)
                .AsSplitQuery();
        }
    }
}
