/*
 * Three jobs are covered here: working out which users a given user may create applications for,
 * importing public applications by sending one create command per row, and building translated,
 * distinct filter values for the definitionName column. Both GetDistinctTranslatedColumnValues
 * overloads end in CollectAndTranslateColumnValues, and one of them first loads the user's
 * applications through GetUserApplications. The import method keeps a per-call dictionary of
 * definitions.
 */
using System.IO.Compression;
using Application;
using Application.Abstractions;
using Application.CaApplication.UserApplications.Commands;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using AutoMapper;
using AutoMapper.Configuration.Annotations;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.Hr;
using Domain.UserApplications;
using MailKit.Net.Smtp;
using MailKit.Security;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using MimeKit;
using Persistence;
using Microsoft.Data.SqlClient;

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    /// <summary>
    /// This is an iterator, so none of the checks below run when it is called. They run on the
    /// first enumeration, and that is also when the ArgumentExceptions are thrown. If the current
    /// user may not create for others, only the checked user is yielded. Admins and holders of the
    /// structure-and-contact view role get every company user.
    /// </summary>
    public IEnumerable<ApplicationUser> CreationRolesFilteredUsers(Guid companyId, int applicationId, string checkedUserId, bool listingPurpose = false)
    {
        var checkedUser = _cache.FindUser(checkedUserId);
        if (checkedUser == null)
        {
            throw new ArgumentException("User not found");
        }

        if (!_currentUserService.CanApplicationCreateForUser())
        {
            yield return checkedUser;
            yield break;
        }

        var application = _applicationCache.Find(applicationId);

        if (application == null)
        {
            throw new ArgumentException("Invalid application id provided. Application not found.");
        }

        var cachedUsers = _cache.GetUsersByCompany(companyId, !application.AllowCreateForArchivalUsers);

        if (checkedUser.IsAdmin() || checkedUser.InRole(companyId, _cache, AuthRoles.CanStructureAndContactAdminView, true))
        {
            foreach (var user in cachedUsers)
                yield return user;
            yield break;
        }

        var structure = _userRepository.BuildUserStructure(companyId, checkedUser, false, false, false, false);

        // The checked user is a "creator" when they hold any role listed in the application's
        // RoleCreationPermits.
        var hasCreationRoles = checkedUser.GetUserRoleIds(companyId, false)
            .Intersect(application.RoleCreationPermits.Select(x => x.RoleId))
            .Any();

        // This is deferred. It selects the users who hold any role from RoleCreationRestrictions,
        // and it is re-evaluated each time it is enumerated.
        var cachedUsersWithCreationRoles = cachedUsers
            .Where(x => x.GetUserRoleIds(companyId, false)
                .Intersect(application.RoleCreationRestrictions.Select(r => r.RoleId))
                .Any());

        if (hasCreationRoles)
        {
            // Creators get every company user except the restricted ones. For example, with users
            // A, B and C where B holds a restricted role, A and C are yielded. The checked user is
            // excluded too if they hold a restricted role.
            var cachedUsersWithoutCreationRoles = cachedUsers.Except(cachedUsersWithCreationRoles);
            foreach (var user in cachedUsersWithoutCreationRoles)
            {
                yield return user;
            }
        }
        else
        {
            // For non-creators, listing calls yield nothing. Otherwise the result is the users in
            // the checked user's structure plus the checked user. IntersectBy keeps only users
            // found in cachedUsers, so the checked user appears only if the company list contains
            // them.
            if (!listingPurpose)
            {
                foreach (var user in cachedUsers.IntersectBy(structure.GetUserIds(true, true).Union([checkedUser.Id]), x => x.Id))
                    yield return user;
            }
        }
    }


    /// <summary>
    /// Events are handled one after another. Each produces exactly one response, in input order,
    /// and a failed event does not stop the rest.
    /// </summary>
    public async Task<List<PublicUserApplicationImportResponse>> ImportPublicUserApplications(Guid companyId, string creatorId,
        List<PublicUserApplicationImportModel> events)
    {
        var definitions = new Dictionary<int, ApplicationBase>();

        var result = new List<PublicUserApplicationImportResponse>();

        foreach (var @event in events)
        {
            // The lookup matches only definitions whose category belongs to companyId. A
            // definition from another company is therefore reported as not existing.
            var definition = definitions.GetOrAdd(@event.DefinitionId,
                _applicationCache.GetCache().FirstOrDefault(x => x.Id == @event.DefinitionId && x.Category.CompanyId == companyId));

            if (definition == null)
            {
                result.Add(@event.ToResponse(false, "Event definition does not exist."));
                continue;
            }

            if (definition.TimeRequired)
            {
                // The check fails only when neither TimeStart nor TimeEnd converts to a TimeSpan,
                // so a single valid time is enough.
                if (!@event.TimeEnd.TryToTimeSpan().HasValue && !@event.TimeStart.TryToTimeSpan().HasValue)
                {
                    result.Add(@event.ToResponse(false, "Event time should be set for that definition."));
                    continue;
                }
            }

            var resource = new CreateUserApplicationResource
            {
                ApplicationId = definition.Id,
                OwnerId = @event.UserId,
                StartDate = @event.StartDate,
                EndDate = @event.EndDate,
                TimeStart = @event.TimeStart,
                TimeEnd = @event.TimeEnd,
                Substantiation = @event.Substantiation,
                CreatedBy = creatorId
            };

            // Whether the row succeeds is decided entirely by the command's result. On failure,
            // its FirstError becomes the response message.
            var response = await _sender.Send(new CreateUserApplicationCommand(resource));

            // This is the Id of the first returned item, or null when Value is null or empty. It
            // is passed along in both the success and failure responses.
            var userApplicationId = response.Value?.FirstOrDefault()?.Id;

            result.Add(response.Succeeded
                ? @event.ToResponse(true, null, userApplicationId)
                : @event.ToResponse(false, response.FirstError, userApplicationId));
        }

        return result;
    }

    /// <summary>
    /// This loads the user's applications, optionally important ones only, before collecting
    /// values.
    /// </summary>
    public async Task<Dictionary<string, List<FilterValueDto>>> GetDistinctTranslatedColumnValues(
        string userId,
        Guid companyId,
        string userLanguage,
        List<string> columnNames,
        bool importantOnly = false)
    {
        var applications = GetUserApplications(userId, companyId, importantOnly, null);

        return await CollectAndTranslateColumnValues(applications, companyId, userLanguage, columnNames);
    }

    public async Task<Dictionary<string, List<FilterValueDto>>> GetDistinctTranslatedColumnValues(
        IEnumerable<UserApplicationCacheModel> applications,
        Guid companyId,
        string userLanguage,
        List<string> columnNames)
    {
        return await CollectAndTranslateColumnValues(applications, companyId, userLanguage, columnNames);
    }

    private async Task<Dictionary<string, List<FilterValueDto>>> CollectAndTranslateColumnValues(
        IEnumerable<UserApplicationCacheModel> cachedApplications,
        Guid companyId,
        string userLanguage,
        List<string> columnNames)
    {
        // Dictionary to store definition names and their distinct IDs
        var definitionNameMap = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        // The column name is compared case-insensitively by lowercasing both sides. Applications
        // are scanned only when definitionName is requested.
        var hasDefinitionName = columnNames.Select(c => c.ToLower()).ToList().Contains("definitionName".ToLower());

        var definitionNamesForTranslation = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var a in cachedApplications)
        {
            if (hasDefinitionName && !string.IsNullOrWhiteSpace(a.DefinitionName))
            {
                // The first ApplicationId seen for a name wins. Because the map ignores case,
                // "Leave" with id 3 followed by "leave" with id 7 gives a single entry "Leave" →
                // 3.
                if (!definitionNameMap.ContainsKey(a.DefinitionName))
                {
                    definitionNameMap[a.DefinitionName] = a.ApplicationId;
                }
                definitionNamesForTranslation.Add(a.DefinitionName);
            }
        }

        // The translation lookup is skipped when there are no names, and an empty dictionary
        // stands in for it.
        var translations = definitionNamesForTranslation.Count > 0
            ? await _translateRepository.GetTranslationsByLanguageAndKeys(companyId, userLanguage, definitionNamesForTranslation)
            : new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        var result = new Dictionary<string, List<FilterValueDto>>();

        foreach (var column in columnNames)
        {
            if (column.ToLower() == "definitionName".ToLower())
            {
                // A name without a translation falls back to its raw key. Entries are sorted by
                // the displayed text.
                var definitionFilters = definitionNameMap
                    .Select(kvp => new FilterValueDto
                    {
                        TranslatedValue = translations.GetValueOrDefault(kvp.Key, kvp.Key),
                        Id = kvp.Value
                    })
                    .OrderBy(f => f.TranslatedValue)
                    .ToList();
                // The result key uses the caller's spelling of the column, not the lowercased
                // form.
                result[column] = definitionFilters;
            }
            else
            {
                // Any other column throws, even after definitionName has been filled in, so one
                // unsupported name fails the whole call.
                throw new NotSupportedException($"Column '{column}' is not supported for filtering. Supported columns: definitionName");
            }
        }
        return result;
    }
}
