// Left out of the build (see the README): UserApplicationCacheModel has no IsCompanyErpReceipt and nothing in the model says what it holds; the built version is in UserApplicationRepository.UserApplicationsAndWorkDays.cs.
using Application;
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Application.Core.Solid.CalendarDayEntities;
using Domain.UserApplications;

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    public List<UserApplicationCacheModel> GetUserApplications(string userId, Guid companyId, bool importantOnly = false, int[]? filterByDefinitionIds = null)
    {
        // The null-forgiving find assumes the user belongs to the company's cached users;
        // otherwise the permission checks below fail on a null user.
        var users = _cache.GetUsersByCompany(companyId);
        var user = users.Find(s => s.Id == userId)!;
        var aproveAll = user.InRole(companyId, _cache, "58", false);
        var displayAll = user.InRole(companyId, _cache, "59a", true);

        // With definition ids given, the cache is first narrowed by those definitions for this
        // user; otherwise every cached request of every company is taken and filtered by company
        // later.
        var userApplications = filterByDefinitionIds == null
            ? _userApplicationCache.GetCache().ToList()
            : _userApplicationCache.GetCache().GetByDefinitions(filterByDefinitionIds, userId).ToList();

        var applicationDefinitions = _applicationCache.GetCache().GetByCompanyId(companyId).ToArray();
        // Holders of permission "58" see every request of the company with no structure filter.
        // With importantOnly, the removed-from-ERP filter always runs before the important flag is
        // applied. Without it, the filter runs only when the user lacks "59a".
        if (aproveAll)
        {
            if (importantOnly)
                return ApplyImportantOnlyFlag(userApplications.Where(a => a.CompanyId == companyId).ApplyRemovedFromErpPermissions(displayAll), user, companyId);

            return displayAll
                ? userApplications.Where(a => a.CompanyId == companyId).ToList()
                : userApplications.Where(a => a.CompanyId == companyId).ApplyRemovedFromErpPermissions(false).ToList();
        }
        
        // Users without "58" go through their structure: its roles, groups and user ids decide
        // what they see.
        var structure = _userRepository.BuildUserStructure(companyId, user, true, true, true, false);
        var userRoles = structure.GetRoleIds();
        var userGroups = structure.GetGroupIds(true);
        var requiredConflictErpIds = GetRequiredConflictErpIds(companyId);
        var hideErp = user.InRole(companyId, _cache, "18a", true);
        
        // A definition stays visible according to the user's groups and roles, the company's
        // required conflict ERP ids and permission "18a".
        var visibleDefinitionIds = applicationDefinitions.ValidateVisibility(
            userGroups,
            userRoles,
            requiredConflictErpIds,
            hideErp)
            .Select(d => d.Id)
            .ToArray();
        
        // Holding any one of "65", "66" or "67" is enough.
        var hasUserApplicationContractPermission = user.InRole(companyId, _cache, "65", false) 
                                                   || user.InRole(companyId, _cache, "66", false) 
                                                   || user.InRole(companyId, _cache, "67", false);

        var ownerIds = structure.GetUserIds(true, true);
        // The filters run in order: company, visible definitions, removed-from-ERP permissions,
        // then structure. Last, only requests whose IsCompanyErpReceipt equals the permission flag
        // above are kept.
        var resultApplications = userApplications
            .Where(a => a.CompanyId == companyId)
            .GetByDefinitions(visibleDefinitionIds, user.Id)
            .ApplyRemovedFromErpPermissions(displayAll)
            .GetByStructure(applicationDefinitions, user.Id, ownerIds, structure.UserRoles, hasUserApplicationContractPermission, false, hideErp)
            .Where(a => a.IsCompanyErpReceipt == hasUserApplicationContractPermission)
            .ToList();

        // The id set stops the extra requests added below from appearing twice.
        var resultIds = resultApplications.Select(s => s.Id).ToHashSet();
        
        // Requests shared through the same structure groups are added only for the full list, not
        // with importantOnly.
        if (!importantOnly)
        {
            // obce wnioski z tych samych grup w strukturze (import-export)
            foreach (var cross in GetAdditionalUserApplicationCrossAllowedByGroups(companyId, userId, userApplications, applicationDefinitions).Where(x => !resultIds.Contains(x.Id)))
            {
                resultApplications.Add(cross);
                resultIds.Add(cross.Id);
            }
        }

        // Requests allowed through additional permitted roles are added in both cases, limited to
        // the company and skipping ids already present.
        var additionalContracts = GetAdditionalPermittedRolesUserApplications(companyId, userId, userApplications, applicationDefinitions)
            .Where(x => !resultIds.Contains(x.Id));
        
        resultApplications.AddRange(additionalContracts.Where(x => x.CompanyId == companyId));

        return resultApplications;
    }
}
