/*
 * Filters and enriches in-memory sequences of cached user applications. The GetByDefinitions
 * overloads reduce definition objects to an id array and feed one generic filter that keeps
 * applications of those definitions or those where the user is deputy.
 * ApplyRemovedFromErpPermissions hides UsunieteZErp entries unless allowed, and GetByStructure
 * lazily yields applications a user may see through ownership, deputyship, hierarchy, acceptance
 * role, acceptance history or delegation. ApplyHrComponentErpStatuses materializes the sequence
 * and writes an HR component ERP status onto each element whose owner is in the given users.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Application.Core.Models.Enums;
using Application.Core.Repositories.Calendar;
using Application.Extensions;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;

namespace Application.Core.Repositories;

public static class UserApplicationCacheExtensions
{
    public static IEnumerable<UserApplicationCacheModel> GetByDefinitions(this IEnumerable<UserApplicationCacheModel> list,
        IEnumerable<Domain.Application> definitions, string userId)
    {
        var ids = definitions.Select(c => c.Id).ToArray();
        return GetByDefinitions(list, ids, userId);
    }

    public static IEnumerable<UserApplicationCacheModel> GetByDefinitions(this IEnumerable<UserApplicationCacheModel> list,
        IEnumerable<ApplicationBase> definitions, string userId)
    {
        var ids = definitions.Select(c => c.Id).ToArray();
        return GetByDefinitions(list, ids, userId);
    }

    public static IEnumerable<UserApplicationCacheModel> GetByDefinitions(this IEnumerable<UserApplicationCacheModel> list,
        IEnumerable<Domain.Application> definitions)
    {
        var ids = definitions.Select(c => c.Id).ToArray();
        return list.GetByDefinitions(ids);
    }

    public static IEnumerable<UserApplicationCacheModel> GetByDefinitions(this IEnumerable<UserApplicationCacheModel> list,
        IEnumerable<ApplicationBase> definitions)
    {
        var ids = definitions.Select(c => c.Id).ToArray();
        return list.GetByDefinitions(ids);
    }

    /// <summary>
    /// Passes a null user id, so only the id list and IsDeputy(null) decide which elements are
    /// kept.
    /// </summary>
    public static IEnumerable<T> GetByDefinitions<T>(this IEnumerable<T> list, int[] definitionIds)
        where T : UserApplicationCore
    {
        return list.GetByDefinitions(definitionIds, null);
    }

    public static IEnumerable<T> GetByDefinitions<T>(this IEnumerable<T> list, int[] definitionIds,
        string userId) where T : UserApplicationCore
    {
        // The filter is deferred, and Contains scans the id array for every element; an empty id
        // array keeps only the deputy matches.
        return list.Where(application =>
            definitionIds.Contains(application.ApplicationId) ||
            application.IsDeputy(userId));
    }

    public static IEnumerable<UserApplicationCacheModel> ApplyRemovedFromErpPermissions(
        this IEnumerable<UserApplicationCacheModel> list, bool canShowRemovedFromErp)
    {
        // When removed items may not be shown, a deferred Where is chained on; otherwise the input
        // sequence is returned unchanged.
        if (!canShowRemovedFromErp)
        {
            list = list.Where(c => c.ErpStatus != ErpStatus.UsunieteZErp);
        }

        return list;
    }

    /// <summary>
    /// Marked experimental, so each use raises the diagnostic named erp_statuses_userApplications
    /// until it is suppressed.
    /// </summary>
    [Experimental("erp_statuses_userApplications")]
    public static IEnumerable<UserApplicationCacheModel> ApplyHrComponentErpStatuses(
        this IEnumerable<UserApplicationCacheModel> userApplications, IList<Domain.Application> applications,
        IList<ApplicationUser> users)
    {
        // The input is reused if it already is an array, otherwise enumerated once; the same array
        // drives the loop, the index lookup below, and is returned, so the status assignments are
        // visible to the caller.
        var userApplicationTemp = userApplications as UserApplicationCacheModel[] ?? userApplications.ToArray();
        foreach (var userApplication in userApplicationTemp)
        {
            var user = users.FirstOrDefault(x => x.Id == userApplication.OwnerId);
            if (user == null)
            {
                continue;
            }

            var structure = applications.FirstOrDefault(x => x.Id == userApplication.ApplicationId);
            // A definition not found in the list gives null components, which is treated the same
            // as having no HR attributes.
            var components = structure?.HrItems.SelectMany(x => x.Attributes).Select(x => new
            {
                x.HrComponentId,
                x.HrComponentParentId
            }).ToArray();

            if (components == null || components.Length == 0)
            {
                userApplication.HrComponentErpStatus = ErpSynchronizationStatusView.WithoutSynchronization;
            }
            else
            {
                // Stays null for applications that are not Zaakceptowany, which then end as
                // WithoutSynchronization.
                ErpSynchronizationStatus? status = null;

                if (userApplication.Status == ApplicationStatus.Zaakceptowany)
                {
                    // Only the day part of the first accepted entry counts, so acceptances on the
                    // same date are grouped together.
                    var acceptanceHistory = userApplication.Acceptances.FirstOrDefault(u => u.Status == ApplicationStatus.Zaakceptowany);
                    var acceptanceDate = acceptanceHistory?.DateTime.Date;

                    const int defaultIndex = -1;
                    var index = defaultIndex;

                    if (acceptanceDate.HasValue)
                    {
                        // Position of this application among the owner's accepted applications
                        // with the same definition and start date that were accepted on the same
                        // day, ordered by acceptance time; FindIndex returns -1 when it is absent.
                        // Example: three such applications accepted at 9:00, 11:00 and 14:00 give
                        // the 11:00 one index 1.
                        index = Array.FindIndex(userApplicationTemp.Where(x =>
                                    x.OwnerId == user.Id &&
                                    x.Status == ApplicationStatus.Zaakceptowany &&
                                    x.StartDate == userApplication.StartDate && x.ApplicationId == userApplication.ApplicationId &&
                                    x.Acceptances.Any(a => a.Status == ApplicationStatus.Zaakceptowany && a.DateTime.Date == acceptanceDate.Value))
                                .OrderBy(x => x.GetAcceptedStatusDateTime())
                                .ToArray(),
                            item => item.Id == userApplication.Id);
                    }

                    foreach (var hrItem in components)
                    {
                        // Values are ordered by Id so that their positions line up with the index
                        // computed above.
                        var values = user.HrComponentContactUsers
                            .Where(x => x.HrComponentModelId == hrItem.HrComponentId)
                            .SelectMany(x => x.Values)
                            .Where(x => x.ParentId == hrItem.HrComponentParentId &&
                                        x.StartDate == userApplication.HrAttributesStartDate)
                            .OrderBy(x => x.Id).ToArray();

                        if (values.Length == 0)
                        {
                            continue;
                        }

                        // Clamps the index to the value list: with 2 values, index 3 takes
                        // values[1], index -1 takes values[0], and index 1 takes values[1].
                        var hrComponentUserValue = index > values.Length - 1
                            ? values.LastOrDefault()
                            : index < 0
                                ? values.FirstOrDefault()
                                : values.ElementAtOrDefault(index);
                        // Checked before assignment, so once an earlier component yielded
                        // NothingToSend the remaining components are skipped.
                        if (status == ErpSynchronizationStatus.NothingToSend)
                        {
                            break;
                        }

                        // PostError cannot be replaced by later components; any other status is
                        // overwritten, so the last component processed wins.
                        if (status != ErpSynchronizationStatus.PostError)
                        {
                            status = hrComponentUserValue?.ErpStatus;
                        }
                    }
                }

                // A null status, for example when no component had matching values, becomes
                // WithoutSynchronization.
                userApplication.HrComponentErpStatus = status?.ConvertToViewEnum() ?? ErpSynchronizationStatusView.WithoutSynchronization;
            }
        }

        return userApplicationTemp;
    }

    public static IEnumerable<UserApplicationCacheModel> GetByStructureOrBalanceApplication(
        this IEnumerable<UserApplicationCacheModel> list, IReadOnlyCollection<ApplicationBase> definitions, string userId,
        ICollection<string> hierarchiesIds, ICollection<int> roleIds, bool canAccept, bool onlyMy = false,
        bool loadAllDelegations = false, ICollection<int> balanceApplicationDefinitionIds = null)
    {
        // Balance application definitions are passed as the forced filter, so their applications
        // are returned whatever the other visibility rules say.
        balanceApplicationDefinitionIds ??= new List<int>();

        return list.GetByStructure(definitions, userId, hierarchiesIds, roleIds, canAccept, onlyMy, loadAllDelegations,
            balanceApplicationDefinitionIds);
    }

    public static IEnumerable<UserApplicationCacheModel> GetByStructure(
        this IEnumerable<UserApplicationCacheModel> list, IReadOnlyCollection<ApplicationBase> definitions, string userId,
        ICollection<string> hierarchiesIds, ICollection<int> roleIds, bool canAccept, bool onlyMy = false,
        bool loadAllDelegations = false, ICollection<int> forceFilterByDefinitionId = null)
    {
        forceFilterByDefinitionId ??= new List<int>();

        // Iterator method: nothing runs until enumerated, and each element does a linear search of
        // the definitions.
        foreach (var userApplication in list)
        {
            var definition = definitions.FirstOrDefault(x => x.Id == userApplication.ApplicationId);
            // Applications whose definition is not in the list are dropped, even if their
            // definition id is in the forced filter.
            if (definition == null)
            {
                continue;
            }

            // Any one condition suffices. The deputy check is skipped when onlyMy is set,
            // hierarchy members count only for Permitted definitions, and role-based acceptance
            // needs canAccept. The acceptance history check has no null guard, so a null userId
            // matches entries whose UserId is null.
            if (forceFilterByDefinitionId.Contains(userApplication.ApplicationId) ||
                (userId != null && userApplication.OwnerId == userId) ||
                (userId != null && !onlyMy && userApplication.DeputyId == userId) ||
                (hierarchiesIds.Contains(userApplication.OwnerId) &&
                 definition.DefaultVisibility == ApplicationDefaultVisibility.Permitted) ||
                (canAccept && userApplication.AcceptanceRoleId.HasValue &&
                 roleIds.Contains(userApplication.AcceptanceRoleId.Value)) ||
                userApplication.Acceptances.Any(acc => acc.UserId == userId) ||
                (loadAllDelegations && userApplication.DelegationId.HasValue))
            {
                yield return userApplication;
            }
        }
    }
}
