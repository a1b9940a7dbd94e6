/*
 * Builds the value history of one HR component for a user, subject to the caller's roles and
 * structure. The caller's roles are widened for admins and narrowed when viewing someone else. A
 * plain component then yields one entry with its values. A child component yields one entry per
 * top-level attribute, either from the user's stored values or, when there are none, as empty
 * descriptions from the component cache.
 */
using System.Net;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Solid.Cache;
using Application.Core.Solid.HrComponent;
using AutoMapper;
using Domain;
using Domain.ApplicationModel;
using Domain.Common;
using Domain.Hr;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserHrComponentContactListHistory;

/// <summary>
/// Same rules as the GetHistoryUserComponentValue action: the caller needs a role that may see the
/// component, and values of another user outside the caller's structure stay hidden unless the
/// component skips roles or the caller is an admin or may view the whole contact module (72).
/// </summary>
public class GetUserHrComponentContactListHistoryQueryHandler(ICurrentUserService currentUserService, IAppDbContext context, ICache cache,
        ICacheManager cacheManager, IApplicationUserRepository applicationUserRepository, IRepositoryWrapper repository, IMapper mapper)
    : IRequestHandler<GetUserHrComponentContactListHistoryQuery, Result<List<HistoryHrComponentValue>>>
{
    public async Task<Result<List<HistoryHrComponentValue>>> Handle(GetUserHrComponentContactListHistoryQuery request, CancellationToken cancellationToken)
    {
        var (companyId, currentUserId) = currentUserService.GetCompanyAndUserIdOrThrow();
        var isAdmin = currentUserService.IsAdmin;

        var applicationUser = await applicationUserRepository.FindByIdAsync(request.UserId, true);
        if (applicationUser == null)
            return Result<List<HistoryHrComponentValue>>.Failure("User not found", HttpStatusCode.NotFound);

        // The null-forgiving operator assumes the caller is always present in the user cache.
        var requestByUser = cache.Find(currentUserId)!;
        var requestUserRoles = requestByUser.GetUserRoles(companyId).ToList();

        if (isAdmin)
        {
            // Admins are treated as holding every role of the company, so the role check below
            // passes for any component that some role may see.
            requestUserRoles = await context.ApplicationRoles
                .Where(c => c.CompanyId == companyId)
                .Select(c => new ApplicationRoleShort { Id = c.Id, Shortcut = c.Shortcut })
                .ToListAsync(cancellationToken);
        }
        else if (requestByUser.Id != applicationUser.Id)
        {
            // When someone else's data is requested, the caller's role with the shortcut
            // "pracownik" does not count toward access.
            requestUserRoles = requestUserRoles.Where(c => c.Shortcut != "pracownik").ToList();
        }

        var component = cacheManager.HrComponentCache.GetCache().FirstOrDefault(c => c.Id == request.ComponentId);
        if (component == null)
            return Result<List<HistoryHrComponentValue>>.Failure("Component not found", HttpStatusCode.NotFound);

        // These are the users in the caller's structure, with the caller always added.
        var ids = repository.User.BuildUserStructure(companyId, requestByUser, false, false, false, false).GetUserIds(true, true);
        ids.Add(requestByUser.Id);

        // A ParentId of zero or less selects top-level values. ParentId 0 becomes null, which
        // matches values whose parent is null.
        int? valueParentId = request.ParentId > 0 ? request.ParentId : null;
        var canDisplayAll = currentUserService.GetUserPermissions().Contains(AuthRoles.CanStructureAndContactAdminView);
        // Values are hidden only when the target is outside the caller's structure, is not the
        // caller, and the caller is neither an admin nor holds the contact admin view permission.
        var hideOthers = !ids.Contains(applicationUser.Id) && applicationUser.Id != requestByUser.Id && !isAdmin && !canDisplayAll;

        HistoryHrComponentValue Describe(HrComponentCacheModel c) => new()
        {
            Id = c.Id,
            Name = c.Name,
            Currency = c.Currency,
            Procent = c.Procent,
            PresentHoursAndMinutes = c.PresentHoursAndMinutes,
            DecimalPipe = c.DecimalPipe,
            DecimalSeparatorSpace = c.DecimalSeparatorSpace,
            ValueType = c.ValueType,
            ElementId = c.ElementId,
            HrComponentDictionaryId = c.HrComponentDictionaryId,
        };

        // Only values with the selected parent are kept, ordered by start date before mapping.
        List<HrComponentUserValueResource> MapValues(IEnumerable<HrComponentUserValue> values) =>
            mapper.Map<List<HrComponentUserValue>, List<HrComponentUserValueResource>>(values.Where(v => v.ParentId == valueParentId).OrderBy(v => v.StartDate).ToList());

        if (component.Type != HrComponentType.ChildComponent)
        {
            // Failing the role check returns Forbidden with no messages.
            if (!ApplicationUserHelpers.HasPermissionsToTheAttributeValue(requestUserRoles, component))
                return Result<List<HistoryHrComponentValue>>.Failure(Array.Empty<string>(), HttpStatusCode.Forbidden);

            var current = applicationUser.HrComponentContactUsers.FirstOrDefault(c => c.HrComponentModelId == request.ComponentId && c.ValueParentId == valueParentId);
            var history = Describe(component);

            // The values are filled only when the user has a value record and the component either
            // skips roles or is not hidden. Otherwise the description comes back with Values
            // untouched.
            if (current != null && !(hideOthers && !component.SkipRoles))
                history.Values = MapValues(current.Values);

            return Result.Success(new List<HistoryHrComponentValue> { history });
        }

        // Only attributes without an element id count, in their Lp order.
        var attributeIds = component.Attributes
            .Where(c => c.ElementId == null)
            .OrderBy(c => c.Lp)
            .Select(c => c.AttributeId)
            .ToList();

        var componentCache = cacheManager.HrComponentCache.GetCache();
        var userValues = applicationUser.HrComponentContactUsers
            .Where(c => attributeIds.Contains(c.HrComponentModelId) && c.ValueParentId == valueParentId)
            .ToList();

        // With no stored values, every attribute id must exist in the component cache, because
        // First throws otherwise.
        if (userValues.Count == 0)
        {
            return Result.Success(component.Attributes
                .OrderBy(c => c.Lp)
                .Where(c => c.ElementId == null)
                .Select(att => componentCache.First(c => c.Id == att.AttributeId))
                .Where(c => !(c.ElementId < 0))
                .Select(c =>
                {
                    var history = Describe(c);
                    // Each empty attribute takes the parent component's separator setting instead
                    // of its own.
                    history.DecimalSeparatorSpace = component.DecimalSeparatorSpace;
                    return history;
                })
                .ToList());
        }

        // With stored values, the order follows the user's records, not Lp. Hiding is decided per
        // attribute by its own SkipRoles, and hidden values become an empty list rather than null.
        return Result.Success(userValues.Select(c =>
        {
            var skipRoles = componentCache.First(cc => cc.Id == c.HrComponentModelId).SkipRoles;
            return new HistoryHrComponentValue
            {
                Id = c.HrComponentModelId,
                Name = c.HrComponentName,
                Currency = c.Currency,
                Procent = c.Procent,
                PresentHoursAndMinutes = c.PresentHoursAndMinutes,
                DecimalPipe = c.DecimalPipe,
                DecimalSeparatorSpace = c.DecimalSeparatorSpace,
                ValueType = c.ValueType ?? default,
                ElementId = c.HrComponentElementId,
                HrComponentDictionaryId = c.HrComponentDictionaryId,
                Values = !skipRoles && hideOthers ? new List<HrComponentUserValueResource>() : MapValues(c.Values),
            };
        }).ToList());
    }
}
