/*
 * Builds the list of HR item DTOs shown on an application form for a target user, and drops items
 * the current user may not see. The handler resolves the current user and company and works out a
 * superRole flag from the request, a role, or creation permissions. When that flag is off, it
 * collects the ids of users in the current user's structure. If the request names a user
 * application in the accepted status, stored snapshots are returned after HasAccessToHrData prunes
 * them. Otherwise each configured HR item is mapped from its component, and attribute components
 * get child DTOs with the target user's values and rule-driven values from GetFirstRule.
 * ValidateAttributes pads the file-typed children, and items that fail the access check are
 * removed at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.CaApplication.ApplicationHrItemDefaultValueRules.Queries.GetApplicationHrItemDefaultValueRules;
using Application.CaApplication.Common.Exceptions;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Application.Mapping.New;
using Domain;
using Domain.ApplicationModel;
using Domain.Enums;
using Domain.Hr;
using Domain.ToRemove;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationHrItems.Queries.GetApplicationHrItems;

/// <summary>
/// MediatR handler for GetApplicationHrItemsQuery; it also sends a nested query through the
/// injected ISender to load default value rules.
/// </summary>
public class GetApplicationHrItemsQueryHandler
    : IRequestHandler<GetApplicationHrItemsQuery, ICollection<ApplicationHrItemDto>>
{
    private readonly IAppDbContext _context;
    /// <summary>
    /// Looks up users by id, both the current and the target user, and is passed into role checks.
    /// </summary>
    private readonly ICache _userCache;
    private readonly ICacheManager _cacheManager;
    private readonly ICurrentUserService _currentUserService;
    private readonly IUserRepository _userRepository;
    /// <summary>
    /// Holds application definitions keyed by id; a miss ends the request with NotFoundException.
    /// </summary>
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
    private readonly ISender _mediator;
    /// <summary>
    /// Decides whether the target user is one the current user may create this application for,
    /// which can raise superRole.
    /// </summary>
    private readonly IUserApplicationRepository _userApplicationRepository;

    public GetApplicationHrItemsQueryHandler(IAppDbContext context, ICache userCache, ICacheManager cacheManager,
        ICurrentUserService currentUserService, IUserRepository userRepository,
        ICacheService<Domain.Application, ApplicationBase> applicationCache, ISender mediator,
        IUserApplicationRepository userApplicationRepository)
    {
        _context = context;
        _userCache = userCache;
        _cacheManager = cacheManager;
        _currentUserService = currentUserService;
        _userRepository = userRepository;
        _applicationCache = applicationCache;
        _mediator = mediator;
        _userApplicationRepository = userApplicationRepository;
    }

    public async Task<ICollection<ApplicationHrItemDto>> Handle(GetApplicationHrItemsQuery request,
        CancellationToken cancellationToken)
    {
        // Both ids must be present; if either is missing the request ends with
        // ForbiddenAccessException before any data is read.
        var currentUserId = _currentUserService.UserId ?? throw new ForbiddenAccessException();
        var companyId = _currentUserService.CompanyId ?? throw new ForbiddenAccessException();
        var currentUser = _userCache.Find(currentUserId);
        // A non-null SuperRole in the request overrides the role check. A true value makes every
        // later HasAccessToHrData call return true at once.
        var superRole = request.SuperRole ?? currentUser.InRole(companyId, _userCache, AuthRoles.CanStructureAndContactAdminView);
        // Stays empty when superRole is already true, which is harmless because HasAccessToHrData
        // returns before it reads this list.
        var hierarchyCurrentUserIds = new List<string>();

        if (!superRole)
        {
            var structure = _userRepository.BuildUserStructure(companyId, currentUser);
            hierarchyCurrentUserIds = structure.GetUserIds();
            // The current user is added so that a request for their own data passes the hierarchy
            // test in HasAccessToHrData.
            hierarchyCurrentUserIds.Add(currentUser.Id);
        }

        // The second argument is true when the target user differs from the current user; the
        // resulting ids are what component roles are matched against.
        var currentUserRoleIds = currentUser.GetUserRoleIds(companyId, currentUserId != request.UserId).ToList();
        var requestUser = _userCache.Find(request.UserId);
        // Loads every HR item of the application with its attributes and attachment roles;
        // AsNoTracking fits because the entities are only read and mapped.
        var attributes = (await _context.ApplicationHrItems
                .Include(x => x.Attributes)
                .Include(x => x.AttachmentDefinition)
                .ThenInclude(x => x.Roles)
                .AsNoTracking()
                .Where(x => x.ApplicationId == request.ApplicationId)
                .ToListAsync(cancellationToken))
            .ToList();
        var application = _applicationCache.Find(request.ApplicationId);

        if (application == null)
        {
            throw new NotFoundException("applicationDefinition", request.ApplicationId);
        }

        var elements = new List<ApplicationHrItemDto>();

        // superRole is raised only when both conditions hold: the target user is among the current
        // user's creatable users, and the current user holds a role listed in the application's
        // creation permits.
        if (_userApplicationRepository.CreationRolesFilteredUsers(companyId, request.ApplicationId, currentUserId).Any(x => x.Id == request.UserId))
        {
            if (
                currentUser
                    .GetUserRoleIds(companyId)
                    .Intersect(application.RoleCreationPermits.Select(x => x.RoleId))
                    .Any()
            )
            {
                superRole = true;
            }
        }

        if (request.UserApplicationId != null)
        {
            // Projects only id and status, so existence and status are checked without loading the
            // whole user application.
            var userApplicationStatus = await _context.UserApplications
                .Select(x => new { x.Id, x.Status })
                .FirstOrDefaultAsync(x => x.Id == request.UserApplicationId, cancellationToken);

            if (userApplicationStatus == null)
            {
                throw new NotFoundException("userApplication", request.UserApplicationId);
            }

            // Only this status returns stored snapshots; any other status, or an existing
            // application in another state, falls through to the live definitions below.
            if (userApplicationStatus.Status is ApplicationStatus.Zaakceptowany or ApplicationStatus.Zaakceptowany or ApplicationStatus.Zaakceptowany)
            {
                // Collects snapshot ids for both top-level snapshots and their children, since
                // both are keyed by integer ids.
                var hiddenElements = new List<int>();
                var snapshots = await _context.ApplicationHrItemSnapshots
                    .Include(x => x.HrItems)
                    .ThenInclude(x => x.DefaultValueSnapshots)
                    .Include(x => x.DefaultValueSnapshots)
                    .AsNoTracking()
                    .Where(x => x.UserApplicationId == request.UserApplicationId)
                    .ToListAsync(cancellationToken);

                foreach (var snapshot in snapshots)
                {
                    // A snapshot with no children is checked as a standalone element. A snapshot
                    // with children is never checked itself, so it stays even when all its
                    // children are hidden.
                    if (snapshot.HrItems.Count == 0)
                    {
                        if (!await HasAccessToHrData(
                                    currentUserRoleIds,
                                    hierarchyCurrentUserIds,
                                    request.UserId,
                                    superRole,
                                    snapshot.ElementId,
                                    null,
                                    cancellationToken)
                        )
                        {
                            hiddenElements.Add(snapshot.Id);
                        }
                    }

                    foreach (var childrenElement in snapshot.HrItems)
                    {
                        // Each child is checked with the snapshot's element as parent, so role
                        // assignments scoped to that parent count.
                        if (!await HasAccessToHrData(
                                currentUserRoleIds,
                                hierarchyCurrentUserIds,
                                request.UserId,
                                superRole,
                                childrenElement.ElementId,
                                snapshot.ElementId,
                                cancellationToken)
                        )
                        {
                            hiddenElements.Add(childrenElement.Id);
                        }
                    }

                    // Replaces the child list on the untracked entity so the later DTO mapping
                    // sees only the children that passed.
                    snapshot.HrItems = snapshot.HrItems.Where(x => !hiddenElements.Contains(x.Id)).ToList();
                }

                return snapshots
                    .Where(x => !hiddenElements.Contains(x.Id))
                    .Select(x => x.ToApplicationHrItemDto())
                    .ToList();
            }
        }

        // Rules are fetched once per request and reused for every attribute child that has
        // SetDefaultValue set.
        var defaultValueRules = await _mediator.Send(
            new GetApplicationHrItemDefaultValueRulesQuery(request.ApplicationId),
            cancellationToken);

        // Keyed by the DTO's UniqueGuid and shared by top-level items and children, so one final
        // filter can remove either kind.
        var hiddenElementIds = new List<Guid>();

        foreach (var hrItem in attributes)
        {
            // One query per HR item; an item whose component no longer exists is skipped without
            // error.
            var component = await _context.HrComponents
                .Include(x => x.RatingDescriptions)
                .AsNoTracking()
                .FirstOrDefaultAsync(x => x.Id == hrItem.HrComponentId, cancellationToken);

            if (component == null)
            {
                continue;
            }

            AttachmentDefinitionResource? attachment = null;

            // The attachment definition is always included by the query above, so the
            // null-forgiving access relies on the foreign key being set.
            if (hrItem.AttachmentDefinitionId != null)
            {
                attachment = new AttachmentDefinitionResource
                {
                    Id = hrItem.AttachmentDefinition!.Id,
                    Description = hrItem.AttachmentDefinition.Description,
                    Name = hrItem.AttachmentDefinition.Name,
                    CloudDir = hrItem.AttachmentDefinition.CloudDir,
                    Required = hrItem.AttachmentDefinition.Required,
                    Removable = hrItem.AttachmentDefinition.Removable,
                    Size = hrItem.AttachmentDefinition.Size,
                    CanUploadOnCreatedApplication = hrItem.AttachmentDefinition.CanUploadOnCreatedApplication,
                    RoleIds = hrItem.AttachmentDefinition.Roles.Select(r => r.RoleId).ToList()
                };
            }

            // Mixes component-level settings with per-item overrides. Synchronized is true only
            // for a positive ElementId, so null or 0 gives false.
            var dto = new ApplicationHrItemDto
            {
                Currency = component.Currency,
                AllowQuickDictElementAdd = component.AllowQuickDictElementAdd,
                Mode = component.Mode,
                Multivalue = component.Multivalue,
                Name = component.Name,
                DisplayedName = hrItem.DisplayedName,
                AutoInitWhenEmpty = hrItem.AutoInitWhenEmpty,
                UseApplicationDates = hrItem.UseApplicationDates,
                HideDatesOnApplication = hrItem.HideDatesOnApplication,
                BlockAddingElements = hrItem.BlockAddingElements,
                AllowCopyAttachment = hrItem.AllowCopyAttachment,
                PrintName = component.PrintDescription,
                PresentHoursAndMinutes = component.PresentHoursAndMinutes,
                Procent = component.Procent,
                Required = hrItem.Required,
                DecimalPipe = component.DecimalPipe,
                AllowedOperations = PickAllowedOperationTypes(component),
                ElementId = component.Id,
                ValueType = component.ValueType,
                HrComponentDictionaryId = component.HrComponentDictionaryId,
                Attachment = attachment,
                Synchronized = component.ElementId != null && component.ElementId > 0,
                SetDefaultValue = hrItem.SetDefaultValue,
                RatingDescription = component.RatingDescriptions.Select(x => x.Description).ToList(),
                Description = hrItem.Description,
                DisplayedStartDateName = hrItem.DisplayedStartDateName,
                DisplayedEndDateName = hrItem.DisplayedEndDateName,
                Hidden = hrItem.Hidden
            };

            if (component.Type == HrComponentType.SimpleElement)
            {
                // Values are the target user's values for this component with no parent, ordered
                // by Guid so they come back in a stable order.
                dto.DefaultValues = requestUser
                    .GetElementValues(component.Id, null, _cacheManager)
                    .OrderBy(x => x.Guid)
                    .ToList();

                // A hidden simple element is still built and added to elements; only the final
                // filter removes it.
                if (!await HasAccessToHrData(
                        currentUserRoleIds,
                        hierarchyCurrentUserIds,
                        request.UserId,
                        superRole,
                        component.Id,
                        null,
                        cancellationToken))
                {
                    hiddenElementIds.Add(dto.UniqueGuid);
                }
            }

            if (component.Type == HrComponentType.Attribute)
            {
                // Hidden attributes are included only when ShowAllAttributes is set; all others
                // are expanded into child DTOs.
                foreach (var hrItemAttribute in hrItem.Attributes.Where(x => request.ShowAllAttributes || !x.Hidden))
                {
                    var childrenComponent = await _context.HrComponents
                        .Include(x => x.RatingDescriptions)
                        .AsNoTracking()
                        .FirstOrDefaultAsync(x => x.Id == hrItemAttribute.HrComponentId, cancellationToken);

                    if (childrenComponent == null)
                    {
                        continue;
                    }

                    var children = new ApplicationHrItemDto
                    {
                        Currency = childrenComponent.Currency,
                        Name = childrenComponent.Name,
                        AllowQuickDictElementAdd = childrenComponent.AllowQuickDictElementAdd,
                        Mode = childrenComponent.Mode,
                        PrintName = childrenComponent.PrintDescription,
                        Procent = childrenComponent.Procent,
                        Required = hrItemAttribute.Required,
                        BlockAddingElements = hrItemAttribute.BlockAddingElements,
                        EnablesDependentElements = hrItemAttribute.EnablesDependentElements,
                        PresentHoursAndMinutes = childrenComponent.PresentHoursAndMinutes,
                        NewLine = hrItemAttribute.NewLine,
                        DecimalPipe = childrenComponent.DecimalPipe,
                        ElementId = childrenComponent.Id,
                        ValueType = childrenComponent.ValueType,
                        HrComponentDictionaryId = childrenComponent.HrComponentDictionaryId,
                        ParentId = component.Id,
                        RatingDescription = childrenComponent.RatingDescriptions.Select(x => x.Description).ToList(),
                        DefaultValues = requestUser
                            .GetElementValues(childrenComponent.Id, component.Id, _cacheManager)
                            .OrderBy(x => x.Guid)
                            .ToList(),
                        SetDefaultValue = hrItemAttribute.SetDefaultValue
                    };

                    if (hrItemAttribute.SetDefaultValue)
                    {
                        // The rule is looked up by the parent item's component id, not the
                        // child's.
                        var rule = GetFirstRule(defaultValueRules, hrItem.HrComponentId, requestUser, companyId);

                        if (rule != null)
                        {
                            // Picks the rule's value for this attribute under this parent. If
                            // there is none, MockValue is still set, with a null Value and the
                            // parent and key filled in.
                            var parameter = rule.Values.FirstOrDefault(x =>
                                x.ElementId == hrItemAttribute.HrComponentId &&
                                x.ElementParentId == hrItem.HrComponentId);

                            children.MockValue = new ComponentValue<int>
                            {
                                Value = parameter?.Value,
                                ParentId = hrItem.HrComponentId,
                                Key = hrItemAttribute.HrComponentId
                            };
                        }
                    }

                    // The child is checked with the parent component id so parent-scoped role
                    // assignments apply.
                    if (!await HasAccessToHrData(
                            currentUserRoleIds,
                            hierarchyCurrentUserIds,
                            request.UserId,
                            superRole,
                            childrenComponent.Id,
                            component.Id,
                            cancellationToken))
                    {
                        hiddenElementIds.Add(children.UniqueGuid);
                    }

                    // Hidden children are added here too and removed only after
                    // ValidateAttributes, so their value counts still affect the padding.
                    dto.ChildrenElements.Add(children);
                }

                ValidateAttributes(dto.ChildrenElements);
            }

            // Removes the children that failed the access check.
            dto.ChildrenElements = dto.ChildrenElements.Where(x => !hiddenElementIds.Contains(x.UniqueGuid)).ToList();
            elements.Add(dto);
        }

        // Only simple elements and children are ever marked hidden, so an attribute parent stays
        // even when all of its children were removed.
        return elements.Where(x => !hiddenElementIds.Contains(x.UniqueGuid)).ToList();
    }

    /// <summary>
    /// DisallowAddNewValues limits the operations to Update only; otherwise Add, Update and Delete
    /// are all allowed.
    /// </summary>
    private static ApplicationHrItemDto.AllowedOperationTypes PickAllowedOperationTypes(HrComponentModel hrComponent)
    {
        ApplicationHrItemDto.AllowedOperationTypes allowedOperations;

        if (hrComponent.DisallowAddNewValues)
        {
            allowedOperations = new ApplicationHrItemDto.AllowedOperationTypes
            {
                Update = true
            };
        }
        else
        {
            allowedOperations = new ApplicationHrItemDto.AllowedOperationTypes
            {
                Add = true,
                Update = true,
                Delete = true
            };
        }

        return allowedOperations;
    }

    /// <summary>
    /// Returns the first rule for the element whose department fits and whose parameters all fit
    /// the user's values, or null. The order of the rules from the query decides which rule wins.
    /// </summary>
    private ApplicationHrItemDefaultValueRules.Queries.GetApplicationHrItemDefaultValueRules
        .ApplicationHrItemDefaultValueRuleBrief? GetFirstRule(
            IEnumerable<ApplicationHrItemDefaultValueRules.Queries.GetApplicationHrItemDefaultValueRules
                .ApplicationHrItemDefaultValueRuleBrief> rules, int elementId, ApplicationUser user, Guid companyId)
    {
        var departmentId = user.GetDepartmentId(companyId);

        foreach (var x in rules.Where(x => x.ElementId == elementId))
        {
            // A rule without a department applies to everyone. A rule with a department applies
            // only to a user in that department; for example, rule department 5 and user
            // department 7 means the rule is skipped.
            if (x.DepartmentId != null && departmentId != x.DepartmentId)
            {
                continue;
            }

            // Set when any parameter fails, so a rule with no parameters always qualifies.
            var noConditionSuits = false;

            foreach (var rule in x.Parameters)
            {
                var value = user.GetElementValue(rule.ElementId, rule.ElementParentId, out var parentId);

                // A parameter fails only when both the returned parentId differs from the
                // parameter's Id and the value differs. If either one matches, the rule stays in
                // play.
                if (parentId != rule.Id && value != rule.Value)
                {
                    noConditionSuits = true;
                }
            }

            if (!noConditionSuits)
            {
                return x;
            }
        }

        return null;
    }

    /// <summary>
    /// Pads each file-typed child that has fewer values than the largest child, so it has an entry
    /// for every Guid of the first non-file child. For example, a text child with g1, g2, g3 and a
    /// file child with only g1 gives the file child empty entries for g2 and g3.
    /// </summary>
    private void ValidateAttributes(IList<ApplicationHrItemDto> attributes)
    {
        // With no children, or no file-typed child among them, nothing is changed.
        if (attributes.Count == 0)
        {
            return;
        }

        if (!attributes.Any(x => x.ValueType == ComponentValueType.File))
        {
            return;
        }

        // The maximum counts every child, file-typed ones included.
        var max = 0;

        foreach (var dto in attributes)
        {
            if (dto.DefaultValues.Count > max)
            {
                max = dto.DefaultValues.Count;
            }
        }

        foreach (var dto in attributes.Where(x => x.ValueType == ComponentValueType.File))
        {
            if (dto.DefaultValues.Count < max)
            {
                // Only the first non-file child supplies Guids; if every child is file-typed,
                // nothing is padded.
                var inputDto = attributes.FirstOrDefault(x => x.ValueType != ComponentValueType.File);

                if (inputDto != null)
                {
                    foreach (var defaultValueModel in inputDto.DefaultValues)
                    {
                        // Guids that already exist are kept as they are, so padding never creates
                        // duplicate entries.
                        if (dto.DefaultValues.FirstOrDefault(x => x.Guid == defaultValueModel.Guid) == null)
                        {
                            // The added entry takes the file child's ElementId as Key and an empty
                            // Value, and copies dates, parent and indexes from the source entry.
                            dto.DefaultValues.Add(new ComponentValue<int>
                            {
                                Guid = defaultValueModel.Guid,
                                Key = dto.ElementId,
                                StartDate = defaultValueModel.StartDate,
                                EndDate = defaultValueModel.EndDate,
                                ParentId = defaultValueModel.ParentId,
                                ValueIndex = defaultValueModel.ValueIndex,
                                DataIndex = defaultValueModel.DataIndex,
                                Value = string.Empty,
                                ValueType = defaultValueModel.ValueType
                            });
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks in this order: superRole grants access. A target user outside the hierarchy is
    /// denied. Then the component's default-source roles decide, unless SkipRoles grants access
    /// outright.
    /// </summary>
    private async Task<bool> HasAccessToHrData(ICollection<int> currentUserRoleIds,
        ICollection<string> hierarchyCurrentUserIds, string? requestUserId, bool superRole, int hrComponentId,
        int? hrComponentParentId, CancellationToken cancellationToken)
    {
        if (superRole)
        {
            return true;
        }

        if (!hierarchyCurrentUserIds.Contains(requestUserId))
        {
            return false;
        }

        // A missing parent becomes 0, so a top-level check matches only roles with ParentId 0.
        hrComponentParentId ??= 0;

        // Runs one database query per call, projecting only the role ids that are global (ParentId
        // 0) or tied to the given parent.
        var hrComponent = await _context.HrComponents.Select(x => new
        {
            x.Id,
            x.SkipRoles,
            RoleIds = x.Roles.Where(r => r.Source == ApplicationRoleHrComponentModelSource.Default)
                .Where(r => r.ParentId == 0 || r.ParentId == hrComponentParentId).Select(r => r.ApplicationRoleId)
                .ToList()
        }).FirstOrDefaultAsync(x => x.Id == hrComponentId, cancellationToken);

        // A missing component throws instead of hiding the item, which fails the whole request,
        // including for snapshot element ids.
        if (hrComponent == null)
        {
            throw new NotFoundException("hrComponent", hrComponentId);
        }

        if (hrComponent.SkipRoles)
        {
            return true;
        }

        // Any single shared role grants access; a component with no matching roles denies it.
        if (hrComponent.RoleIds.Any(currentUserRoleIds.Contains))
        {
            return true;
        }

        return false;
    }
}
