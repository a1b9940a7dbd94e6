/*
 * Extension filters over ApplicationBase sequences: selecting by company, collecting conflict
 * values and deciding visibility. The public ValidateVisibility hands each item to the private
 * overload, which in turn uses IsErpRelatedApplication. GetByCompanyId and ValidateVisibility
 * return deferred Where queries, while GetConflicts builds a list at once.
 */
using Domain;
using Domain.Enums;

namespace Application.Core.Repositories.Calendar;

public static class ApplicationCacheServiceExtensions
{
    public static IEnumerable<ApplicationBase> GetByCompanyId(this IEnumerable<ApplicationBase> list, Guid companyId)
    {
        return list.Where(application => application.Category.CompanyId == companyId);
    }

    /// <summary>
    /// Collects conflict values from applications that show conflicts and have an HR event
    /// definition, keeping each value once in first-seen order.
    /// </summary>
    public static IEnumerable<int> GetConflicts(this IEnumerable<ApplicationBase> list)
    {
        var enumerable = list.Where(application => application.ShowConflicts && application.HrEventDefinition is not null);

        var result = new List<int>();

        foreach (var application in enumerable)
        {
            var conflicts = application.HrEventDefinition.Conflicts.Select(q => q.Value);

            foreach (var conflict in conflicts)
            {
                if (result.Contains(conflict) is false)
                {
                    result.Add(conflict);
                }
            }
        }

        return result;
    }

    public static IEnumerable<ApplicationBase> ValidateVisibility(this IEnumerable<ApplicationBase> list,
        List<int> userGroupsIds, List<int> roleIds, List<int> conflictErpIds, bool includeAllDelegations = false)
    {
        // An application passes if delegations are requested and it uses them; otherwise the
        // private check decides. The predicate runs again on each enumeration.
        return list.Where(application => (includeAllDelegations && application.UseDelegations)
                                         || application.ValidateVisibility(userGroupsIds, roleIds, conflictErpIds));
    }

    private static bool ValidateVisibility(this ApplicationBase application, List<int> userGroupsIds, List<int> roleIds,
        List<int> conflictErpIds)
    {
        var checkApplicationVisibility =
            (application.Category.Active || application.IsErpRelatedApplication(conflictErpIds))
            && application.IsAvailable(
                false,
                userGroupsIds,
                roleIds, ApplicationVisibilityType.None);

        // Cancellation applications stay visible even when inactive or not available.
        return checkApplicationVisibility || application.IsCancellationApplication;
    }

    public static bool IsErpRelatedApplication(this ApplicationBase application,
        IEnumerable<int> relatedApplicationErpIds)
    {
        // False when there is no HR event definition, so ErpId is never read from a null
        // definition.
        return application.HrEventDefinition is not null && relatedApplicationErpIds.Contains(application.HrEventDefinition.ErpId);
    }
}
