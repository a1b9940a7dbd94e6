/*
 * Reads and writes HR components (elements, attributes and logical components), their contact
 * groups and contacts, and per-user component values through the EF Core context. The cache
 * manager's component cache and the user caches answer many lookups without a query. Most write
 * methods only add, change or remove tracked entities and leave saving to the caller.
 * GetGroupIdByNameCreateIfNotExists saves, and PostToErp saves when its flag is set. PostToErp
 * collects a company's queued user values, splits them into packs by Guid, builds HRData rows for
 * one of two ERP endpoints, posts them, and writes each response's status back onto the tracked
 * values. Access checks, value lookups and notification briefs combine cached users, cached
 * components and role data.
 */
using System.Linq.Expressions;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Repositories;
using Application.Core.Repositories.Hr;
using Application.Core.Solid.Cache;
using Application.Core.Solid.HrComponent;
using Application.CaApplication.HrComponent.Dto;
using Application.CaApplication.Common.Exceptions;
using Application.DomainExtensions;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.ApplicationModel;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.HrComponents;
using Domain.Hr;
using Domain.ToRemove;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Repositories;

internal sealed class HrComponentRepository : IHrComponentRepository
{
    /// <summary>
    /// EF Core context. The write methods rely on its change tracking, so the entities they change
    /// or remove must come from this same context instance.
    /// </summary>
    private readonly IAppDbContext _context;
    private readonly IErpService _erp;
    private readonly ILogger<HrComponentRepository> _logger;
    private readonly IMapper _mapper;
    private readonly ICompanyRepository _companyRepository;
    /// <summary>
    /// Supplies the user cache and the structure check that HasAccessToElementValues falls back on.
    /// </summary>
    private readonly IRepositoryWrapper _repositoryWrapper;
    /// <summary>
    /// Holds the cached HR component list read by GetHrComponent; it is also passed to the users'
    /// GetElementValues calls for notification briefs.
    /// </summary>
    private readonly ICacheManager _cacheManager;
    /// <summary>
    /// Finds users for notification briefs and takes the refreshed users after PostToErp saves.
    /// </summary>
    private readonly ICache _cache;
    private readonly IApplicationUserRepository _userRepository;

    public HrComponentRepository(IAppDbContext context, IErpService erp, ILogger<HrComponentRepository> logger,
        IMapper mapper, ICompanyRepository companyRepository, IRepositoryWrapper repositoryWrapper,
        ICacheManager cacheManager, ICache cache,IApplicationUserRepository userRepository)
    {
        _context = context;
        _erp = erp;
        _logger = logger;
        _mapper = mapper;
        _companyRepository = companyRepository;
        _repositoryWrapper = repositoryWrapper;
        _cacheManager = cacheManager;
        _cache = cache;
        _userRepository = userRepository;
    }

    /// <summary>
    /// Finds the grouped element that a child is linked under, using only the child's loaded
    /// Parents collection. The child must therefore be loaded with Parents, each GroupedElement and
    /// that element's Attributes, as GetHrComponentFromDb does. If parentId or child is null it
    /// returns null and parentIndex is 0. For an attribute child, parentIndex is the Lp of the
    /// child's link row in the parent's attribute list; for other types it stays 0.
    /// </summary>
    public HrComponentModel? GetHrComponentParent(HrComponentModel child, int? parentId, out int parentIndex)
    {
        parentIndex = 0;

        if (parentId is null)
        {
            return null;
        }

        if (child is null)
        {
            return null;
        }

        // A child that is not linked to the requested parent throws instead of returning null.
        var parent = child.Parents.FirstOrDefault(c => c.GroupedElementId == parentId.Value)?.GroupedElement;
        if (parent is null)
        {
            throw new Exception("Parent is null");
        }

        if (child.Type == HrComponentType.Attribute)
        {
            // For example, if the parent's link row for this attribute has Lp 2, parentIndex comes
            // out as 2.
            var attrIndex = parent.Attributes.FirstOrDefault(c => c.AttributeId == child.Id)?.Lp;
            if (attrIndex is null)
            {
                throw new Exception("Attribute index is null");
            }

            parentIndex = attrIndex.Value;
        }

        return parent;
    }

    /// <summary>
    /// Loads the component with its parent links, each parent's attribute links and its own
    /// attribute links, which is the shape GetHrComponentParent reads. FirstAsync throws when no
    /// row has the id, unlike FindById, which returns null. AsSplitQuery loads each collection in a
    /// separate query instead of one wide join.
    /// </summary>
    public async Task<HrComponentModel?> GetHrComponentFromDb(int? id)
    {
        if (id is null)
        {
            return null;
        }
        return await _context.HrComponents
            .Include(c => c.Parents)
            .ThenInclude(c => c.GroupedElement)
            .ThenInclude(c => c.Attributes)
            .Include(c => c.Attributes)
            .AsSplitQuery()
            .FirstAsync(c => c.Id == id);
    }

    /// <summary>
    /// Loads every value the user has under the grouped element without tracking, filters them in
    /// memory with GetActualValues for today's date, and returns the dates of the first value left.
    /// If no value is left, it returns (null, null).
    /// </summary>
    public async Task<(DateTime?, DateTime?)> GetGroupedElementDates(int parentId, string userId)
    {
        var values = (await _context.HrComponentUserValue
                .AsNoTracking()
                .Where(c => c.ParentId == parentId && c.HrComponentUser.ApplicationUserId == userId)
                .ToListAsync())
            .GetActualValues(DateTime.Today)
            .ToList();

        if (values.Count == 0)
        {
            return (null, null);
        }

        var element = values[0];

        return (element.StartDate, element.EndDate);
    }

    /// <summary>
    /// The ids come back in Lp order, so their position follows the element's attribute order.
    /// </summary>
    public async Task<List<int>> GetAttributeIds(int groupedElementId)
    {
        return await _context.HrAttributeToElement.Where(c => c.GroupedElementId == groupedElementId).OrderBy(c => c.Lp).Select(c => c.AttributeId).ToListAsync();
    }

    /// <summary>
    /// Reads the cached component list, not the database, and returns null for an id that is not
    /// cached. HasAccessToElementValues and PostToErp dereference the result, so they expect the
    /// component to be cached.
    /// </summary>
    private HrComponentCacheModel? GetHrComponent(int id)
    {
        return _cacheManager.HrComponentCache.GetCache().FirstOrDefault(c => c.Id == id);
    }

    /// <summary>
    /// The checks run in a fixed order. A user who can view the company's structure and contacts
    /// gets true. If the element owner has no contact-user record for elementId, the result is
    /// false. A component with SkipRoles gives true, as does any shared role id between the
    /// requester's company roles and the component's roles. For values under a grouped element,
    /// attribute-level permissions decide. Otherwise the result depends on whether the owner is
    /// inside the requester's structure.
    /// </summary>
    public bool HasAccessToElementValues(string requestedUserId, string elementUserId, int elementId,
        int? parentId, Guid companyId)
    {
        // Both user ids are dereferenced from the user cache with !, so both must be cached.
        var requestedUser = _repositoryWrapper.User.UserCache.Find(requestedUserId);
        if (requestedUser!.CanStructureAndContactAdminView(companyId.ToString(), _repositoryWrapper.User.UserCache))
        {
            return true;
        }

        // The contact-user record is looked up on the element's owner, not on the requesting user.
        var requestedUserElement =
            _repositoryWrapper.User.UserCache.Find(elementUserId)!.HrComponentContactUsers.FirstOrDefault(
                c => c.HrComponentModelId == elementId);

        if (requestedUserElement is null)
        {
            return false;
        }

        var hr = GetHrComponent(requestedUserElement.HrComponentModelId);

        if (hr!.SkipRoles)
        {
            return true;
        }

        var userRoles = requestedUser.GetUserRoles(companyId).ToList();

        // The worker role is dropped only when users look at someone else's values, so that role
        // can grant access only to a user's own values.
        if (requestedUserId != elementUserId)
        {
            userRoles = userRoles.SkipWorkerRole().ToList();
        }

        var userRoleIds = userRoles.Select(r => r.Id).ToList();

        if (hr.GetRoles().Any(r => userRoleIds.Contains(r.ApplicationRoleId)))
        {
            return true;
        }

        // With a parent id the structure check below is never reached; the attribute permission
        // helper alone decides.
        if (parentId.HasValue)
        {
            return ApplicationUserHelpers.HasPermissionsToTheAttributeValue(userRoles, hr, parentId.Value);
        }

        return _repositoryWrapper.User.IncludeUserInsideStructure(companyId, requestedUserId, elementUserId, false);
    }

    /// <summary>
    /// With the flag false, statuses, error messages and R2Ids change only on the tracked entities,
    /// and the caller must save them. With the flag true, it saves and reloads the posted users
    /// into the cache.
    /// </summary>
    public async Task PostToErp(Company company, bool withSaveChangesAsyncAndUpdatingUsersCache = false)
    {
        // Only values queued for the ERP whose user has at least one foreign id are picked up;
        // values already sent or marked PostError by an ERP reply are not retried here.
        var userHrComponentValues = (await _context.HrComponentUserValue
                .Where(c =>
                    ((int)c.ErpStatus == (int)Domain.ErpSynchronizationStatus.NeedToBePostedToErp) &&
                    c.HrComponentUser.HrComponentModel.CompanyId == company.Id)
                .Where(c => c.HrComponentUser.ApplicationUser.ForeignIds.Any())
                .Include(c => c.HrComponentDictionaryValue)
                .Include(c => c.HrComponentUser)
                .ThenInclude(c => c.ApplicationUser)
                .ThenInclude(c => c.ForeignIds)
                .AsSplitQuery()
                .ToListAsync())
            .ToList();

        // When nothing is queued, the method returns before any ERP call, save or cache update,
        // even if the flag is set.
        if (userHrComponentValues.Count == 0)
        {
            //all synced
            return;
        }

        var hrNormalEndpointData = new List<HRData>();
        var hrSimplifiedEndpointData = new List<HRData>();

        // Distinct keeps each Guid at its first occurrence, so packs are processed in the order of
        // the lowest value Id carrying each Guid.
        var distinctValuesUsersListAndEndpoint = userHrComponentValues
            .OrderBy(x => x.Id)
            .Select(c => c.Guid)
            .Distinct()
            .ToList();

        _logger.LogInformation($"[{company.Name}] {distinctValuesUsersListAndEndpoint.Count} pack(s) to post.");

        var employeesErpIdsWithValue = new List<int>();
        //case when we send value for multiple components with guid identifier
        var groupingIntegers = new Dictionary<Guid, int>();

        foreach (var guid in distinctValuesUsersListAndEndpoint)
        {
            var packValues =
                userHrComponentValues.Where(c => c.Guid == guid).ToList();

            // The pack's first value supplies the endpoint, the user, the component and the parent
            // for the whole pack, so all values in a pack are expected to share them.
            var firstPackElement = packValues.First();

            var erpEndpoint = firstPackElement.ErpEndpoint;

            // The query only requires the user to have some foreign id. A user whose ids all
            // belong to other companies is skipped here with a warning, and those values stay
            // queued.
            var userErpIdCorrespondingToCorrectCompany = firstPackElement.HrComponentUser.ApplicationUser.ForeignIds
                .FirstOrDefault(c => c.CompanyId == company.Id);

            if (userErpIdCorrespondingToCorrectCompany is null)
            {
                _logger.LogWarning(
                    $"[{company.Name}] {firstPackElement.HrComponentUser.ApplicationUser.UserName} erpId is null.");
                continue;
            }

            // Only the first pack per employee ERP id is sent in one run; later packs for the same
            // employee stay queued and are picked up by a later call.
            if (employeesErpIdsWithValue.Contains(userErpIdCorrespondingToCorrectCompany.ForeignId))
            {
                continue;
            }

            var hr = GetHrComponent(firstPackElement.HrComponentUser.HrComponentModelId);

            HrComponentCacheModel? parentHr = null;
            // Attribute values need their grouped element. An attribute value without ParentId is
            // skipped before the employee is recorded, so another pack for the same employee can
            // still be sent in this run.
            if (hr!.Type == HrComponentType.Attribute)
            {
                var hrParentId = firstPackElement.ParentId;

                if (hrParentId is null)
                {
                    continue;
                }

                // Takes the parent link whose GroupedElementId equals the value's ParentId and
                // loads that id from the cache. First throws if the cached attribute has no such
                // link.
                parentHr = GetHrComponent(hr.Parents
                    .First(c => c.GroupedElementId == firstPackElement.ParentId!.Value).GroupedElementId);
            }

            // localIndex continues after the integers already handed out in earlier packs, so each
            // new Guid gets its own integer; entries are only reused through that dictionary.
            var localIndex = groupingIntegers.Count + 1;
            foreach
                (var value in packValues)
            {
                // The index stays 0 for components that are not attributes. For an attribute it is
                // the Lp of this value's attribute in the parent's attribute list.
                var index = 0;
                if (hr.Type == HrComponentType.Attribute)
                {
                    if (parentHr is not null)
                    {
                        index = parentHr.Attributes.First(c => c.AttributeId == value.HrComponentUser.HrComponentModelId)
                            .Lp;
                    }
                }

                // A value whose component is missing from the cache or has a blank name adds no
                // row. The pack still counts as handled for the employee, because the employee is
                // recorded after the loop.
                var componentName = GetHrComponent(value.HrComponentUser.HrComponentModelId)?.Name;
                if (string.IsNullOrWhiteSpace(componentName))
                {
                    continue;
                }

                // The API endpoint gets each value's own database Id. The simplified endpoint gets
                // one small integer per Guid, so every value in a pack shares it. For example, the
                // first pack with Guid A starts when the dictionary is empty, so localIndex is 1
                // and A maps to 1. The next pack, Guid B, sees Count 1, so localIndex is 2 and B
                // maps to 2. Responses are matched back through these ids.
                var erpId = erpEndpoint switch
                {
                    HRComponentsValuesEndpoints.HRComponentsValuesAPI => value.Id,
                    HRComponentsValuesEndpoints.HRComponentsValues => GetGroupingInteger(value.Guid),
                    _ => throw new ArgumentOutOfRangeException()
                };

                // Values backed by a dictionary send the dictionary entry's Value text instead of
                // their own Value. The parent name is empty for components that are not
                // attributes.
                var hrPostData = new HRData(erpId,
                    userErpIdCorrespondingToCorrectCompany.ForeignId,
                    value.StartDate, value.EndDate,
                    value.HrComponentDictionaryValueId is not null
                        ? value.HrComponentDictionaryValue!.Value
                        : value.Value,
                    componentName,
                    parentHr is null ? string.Empty : parentHr.Name, index, value.OperationType, value.R2Id);

                switch (erpEndpoint)
                {
                    case HRComponentsValuesEndpoints.HRComponentsValuesAPI:
                        hrNormalEndpointData.Add(hrPostData);
                        break;
                    case HRComponentsValuesEndpoints.HRComponentsValues:
                        hrSimplifiedEndpointData.Add(hrPostData);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // The local function captures localIndex and groupingIntegers. All values in a
                // pack share one Guid, so only the first call per pack adds an entry, and the rest
                // reuse it.
                int GetGroupingInteger(Guid id)
                {
                    if (groupingIntegers.TryGetValue(id, out var integer))
                    {
                        return integer;
                    }
                    integer = localIndex;
                    groupingIntegers.Add(id, localIndex);
                    localIndex++;
                    return integer;
                }
            }
            
            // The employee is recorded only after the pack's rows are built, and this is what
            // makes the skip above apply to that employee's later packs.
            employeesErpIdsWithValue.Add(userErpIdCorrespondingToCorrectCompany.ForeignId);
        }

        // Collects application user ids whose cached copies are refreshed after saving.
        var postedEmployeesIds = new List<string>();

        if (hrNormalEndpointData.Count > 0)
        {
            var erpResponse = await _erp.PostErpValue(company, hrNormalEndpointData,
                HRComponentsValuesEndpoints.HRComponentsValuesAPI);

            // With a null response no status changes for this endpoint, and no user ids are
            // collected from it.
            if (erpResponse is not null)
            {
                // Every loaded value is looked up by its Id in the response's LanreRexId. Values
                // without a matching entry keep the status they were loaded with.
                foreach (var value in userHrComponentValues)
                {
                    var valueResponse = erpResponse.FirstOrDefault(c => c.LanreRexId == value.Id);

                    if (valueResponse is not null)
                    {
                        if (valueResponse.Status)
                        {
                            value.ErpStatus = Domain.ErpSynchronizationStatus.NothingToSend;
                            _logger.LogInformation(
                                "[{companyName}] The value for {componentName} was sent to ERP",
                                company.Name, valueResponse.ComponentName);

                            // R2Id is overwritten only when the response carries a positive one,
                            // so an earlier R2Id survives a reply without one.
                            if (valueResponse.R2Id is not null && valueResponse.R2Id.Value > 0)
                            {
                                value.R2Id = valueResponse.R2Id;
                            }
                        }
                        else
                        {
                            value.ErpStatus = Domain.ErpSynchronizationStatus.PostError;
                            value.ErpErrorMessage = valueResponse.Error;
                            _logger.LogError(
                                "[{companyName}] Error while sending value for {componentName} to ERP. Reason: {error}. Stack trace: {stackMessage}",
                                company.Name, valueResponse.ComponentName, valueResponse.Error,
                                valueResponse.ErrorStackMessage);
                        }
                    }
                }

                // The users of all loaded values are added, whether or not a response entry
                // matched them.
                postedEmployeesIds.AddRange(userHrComponentValues.Select(c => c.HrComponentUser.ApplicationUserId));
            }
        }

        if (hrSimplifiedEndpointData.Count > 0)
        {
            var erpResponse = await _erp.PostErpValue(company, hrSimplifiedEndpointData,
                HRComponentsValuesEndpoints.HRComponentsValues);
            if (erpResponse is not null)
            {
                foreach (var value in userHrComponentValues)
                {
                    // Simplified responses are keyed by grouping integer. A value whose pack got
                    // no integer in this run, because it was skipped, is logged and left
                    // unchanged.
                    if (!groupingIntegers.TryGetValue(value.Guid, out var epId))
                    {
                        _logger.LogWarning("Value grouping id not find inside integer dictionary.");
                        continue;
                    }
                    
                    // One response entry matches every value sharing the Guid, so a whole pack
                    // gets the same status, error and R2Id.
                    var valueResponse = erpResponse.FirstOrDefault(c => c.LanreRexId == epId);
                    if (valueResponse is not null)
                    {
                        if (valueResponse.Status)
                        {
                            value.ErpStatus = Domain.ErpSynchronizationStatus.NothingToSend;
                            _logger.LogInformation(
                                "[{companyName}] The value for {componentName} was sent to ERP",
                                company.Name, valueResponse.ComponentName);

                            if (valueResponse.R2Id is not null && valueResponse.R2Id.Value > 0)
                            {
                                value.R2Id = valueResponse.R2Id;
                            }
                        }
                        else
                        {
                            value.ErpStatus = Domain.ErpSynchronizationStatus.PostError;
                            value.ErpErrorMessage = valueResponse.Error;
                            _logger.LogError(
                                "[{companyName}] Error while sending value for {componentName} to ERP. Reason: {error}. Stack trace: {stackMessage}",
                                company.Name, valueResponse.ComponentName, valueResponse.Error,
                                valueResponse.ErrorStackMessage);
                        }
                    }
                }

                // Except drops ids already collected from the API endpoint and also removes
                // repeats within this batch, so each user id appears once.
                postedEmployeesIds.AddRange(userHrComponentValues.Select(c => c.HrComponentUser.ApplicationUserId)
                    .Except(postedEmployeesIds));
            }
        }


        // Without the flag, nothing is saved here, and the statuses set above persist only if the
        // caller saves the context.
        if (!withSaveChangesAsyncAndUpdatingUsersCache)
        {
            return;
        }

        await _context.SaveChangesAsync();

        // Users are reloaded only after the save, so the cache holds the updated statuses and
        // R2Ids.
        var users = await _userRepository.GetAllAsync(company.Id, postedEmployeesIds);

        _cache.UpdateUsers(users);
    }

    /// <summary>
    /// The name is trimmed before the lookup, so " Team " finds or creates "Team". The match is on
    /// the exact name within the company. A missing group is created and saved at once, so its
    /// database-generated Id can be returned.
    /// </summary>
    public async Task<int> GetGroupIdByNameCreateIfNotExists(Guid companyId, string name)
    {
        name = name.Trim();
        var group = await _context.HrComponentContactGroups.Select(c => new {c.Id, c.Name, c.CompanyId}).FirstOrDefaultAsync(gr => gr.Name == name && gr.CompanyId == companyId);

        if (group is not null)
        {
            return group.Id;
        }

        var newGroup = await CreateHrGroup(name, companyId);

        await _context.SaveChangesAsync();
        
        return newGroup.Id;
    }

    /// <summary>
    /// Rejects blank names. The new group takes the next free Order for the company and is only
    /// added to the context, not saved.
    /// </summary>
    public async Task<HrComponentContactGroup> CreateHrGroup(string name, Guid companyId)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        var index = await GetGroupNewIndex(companyId);

        var group = new HrComponentContactGroup
        {
            CompanyId = companyId,
            Name = name,
            Order = index
        };

        await _context.HrComponentContactGroups.AddAsync(group);
        
        return group;
    }

    /// <summary>
    /// Removes only the contacts loaded into group.HrComponentContacts (FindHrGroupById includes
    /// them), and then the group itself. Nothing is saved here.
    /// </summary>
    public void RemoveHrGroup(HrComponentContactGroup group)
    {
        if (group is null)
        {
            throw new ArgumentNullException(nameof(group));
        }

        _context.RemoveRange(group.HrComponentContacts);
        _context.HrComponentContactGroups.Remove(group);
    }

    /// <summary>
    /// Groups come in Order, and the elements inside each group also come in their own Order. ErpId
    /// is taken from the component's ElementId.
    /// </summary>
    public async Task<ICollection<HrComponentGroupDto>> GetHrGroups(Guid companyId)
    {
        return await _context.HrComponentContactGroups
            .Where(c => c.CompanyId == companyId)
            .OrderBy(c => c.Order)
            .Select(c => new HrComponentGroupDto
            {
                Id = c.Id,
                Name = c.Name,
                Elements = c.HrComponentContacts.Select(el => new ContactElementDto()
                    {
                        Id = el.Id,
                        Name = el.HrComponentModel.Name,
                        ElementId = el.HrComponentModelId,
                        ErpId = el.HrComponentModel.ElementId,
                        Order = el.Order,
                        UserApplicationId = el.UserApplicationId
                    })
                    .OrderBy(o => o.Order).ToList()
            })
            .ToListAsync();
    }

    /// <summary>
    /// Includes the group's contacts, so the result can be passed to RemoveHrGroup.
    /// </summary>
    public async Task<HrComponentContactGroup?> FindHrGroupById(int id)
    {
        return await _context.HrComponentContactGroups
            .Include(c => c.HrComponentContacts)
            .FirstOrDefaultAsync(c => c.Id == id);
    }

    /// <summary>
    /// Refuses to delete a component that has contact users. The check only sees rows loaded into
    /// HrComponentContactUsers, as FindById loads when includeUsers is set. For an element, its
    /// attribute link rows are removed first; the attribute components themselves stay. Nothing is
    /// saved.
    /// </summary>
    public void Remove(HrComponentModel component)
    {
        if (component is null)
        {
            throw new ArgumentNullException(nameof(component));
        }

        if (component.HrComponentContactUsers.ToList().Count > 0)
        {
            throw new Exception("Can't delete element which was used.");
        }

        if (component.Type == HrComponentType.Element)
        {
            //delete attachment referance in related attributes
            foreach (var item in component.Attributes.ToList())
            {
                _context.Remove(item);
            }
        }

        _context.HrComponents.Remove(component);
    }

    /// <summary>
    /// Builds the component through the model extension and only adds it to the context; the caller
    /// saves.
    /// </summary>
    public async Task<HrComponentModel> Create(CreateHrComponentViewModel model, string companyId)
    {
        if (model is null)
        {
            throw new ArgumentNullException(nameof(model));
        }

        if (string.IsNullOrWhiteSpace(companyId))
        {
            throw new ArgumentNullException(nameof(model));
        }

        var component = HrComponentModelExtensions.Create(model, companyId);
        await _context.AddAsync(component);
        return component;
    }

    /// <summary>
    /// Loads the base component with FindById and throws if it is absent. companyId must parse as a
    /// Guid, or the Guid constructor throws. The virtual component is added to the context but not
    /// saved.
    /// </summary>
    public async Task<HrComponentVirtualModel> CreateVirtual(CreateHrComponentViewModel model,
        int hrComponentModelId, string companyId, int? attributeParentId)
    {
        if (model is null)
        {
            throw new ArgumentNullException(nameof(model));
        }

        if (string.IsNullOrWhiteSpace(companyId))
        {
            throw new ArgumentNullException(nameof(model));
        }

        var component = await FindById(hrComponentModelId);
        if (component is null)
        {
            throw new ArgumentException("Invalid component id.");
        }

        var virtualComponent =
            HrComponentVirtualModel.Create(component, new Guid(companyId), attributeParentId);
        
        await _context.AddAsync(virtualComponent);
        return virtualComponent;
    }

    //returns inficator whether virtual components were updated and we have to reset some cache
    public async Task<bool> Update(UpdateHrComponentViewModel source, HrComponentModel target)
    {
        if (source is null)
        {
            throw new ArgumentNullException(nameof(source));
        }

        if (target is null)
        {
            throw new ArgumentNullException(nameof(target));
        }
        
        // The contact's user id is set from the source before AutoMapper copies the other fields
        // onto the target.
        if (target.HrComponentContact != null)
        {
            target.HrComponentContact.UserApplicationId = source.HrComponentContactUserApplicationId;
        }

        _mapper.Map(source, target);

        // Rating descriptions are replaced as a whole: the old rows are deleted and a new list is
        // built from the source in order, with null texts stored as empty strings.
        if (target.RatingDescriptions.Count > 0)
        {
            _context.HrComponentRatingDescriptions.RemoveRange(target.RatingDescriptions);
            target.RatingDescriptions.Clear();
        }

        target.RatingDescriptions =
            source.RatingDescription.Select(x => new HrComponentRatingDescription {Description = (x ?? "")}).ToList();
        var reloadHrComponentUserCache = false;
        // Attribute links are edited only for elements; for other types, AddedAttributes and
        // RemovedAttributes are ignored.
        if (target.Type == HrComponentType.Element)
        {
            foreach (var el in source.AddedAttributes)
            {
                // An attribute already linked to the target is skipped; a new one must exist and
                // be of Attribute type.
                if (!target.Attributes.Any(c => c.AttributeId == el.Id))
                {
                    var attr = await FindById(el.Id);
                    if (attr is null)
                    {
                        throw new ArgumentException("Invalid attribute id.");
                    }

                    if (attr.Type != HrComponentType.Attribute)
                    {
                        throw new ArgumentException("Invalid attribute type.");
                    }

                    target.Attributes.Add(new HrAttributeToElement
                    {
                        Attribute = attr
                    });
                    // Only an added virtual attribute sets the returned flag; a removed one raises
                    // its event but leaves the flag false.
                    if (attr is HrComponentVirtualModel virtualAttribute)
                    {
                        reloadHrComponentUserCache = true;
                        target.AddDomainEvent(
                            new HrComponentVirtualAttributeAddedEvent(virtualAttribute, target));
                    }
                }
            }

            foreach (var el in source.RemovedAttributes)
            {
                var item = target.Attributes.FirstOrDefault(c => c.AttributeId == el.Id);

                if (item is not null)
                {
                    // Only the link row is removed, and the attribute component itself stays. Ids
                    // in RemovedAttributes that are not linked are ignored.
                    _context.Remove(item);
                    if (item.Attribute is HrComponentVirtualModel virtualAttribute)
                    {
                        target.AddDomainEvent(
                            new HrComponentVirtualAttributeRemovedEvent(virtualAttribute, target));
                    }
                }
            }
        }

        return reloadHrComponentUserCache;
    }

    /// <summary>
    /// The component must already have a contact, or the method throws. The company's other
    /// contacts are loaded in Order and passed to OrderList with their ids in that order. Then the
    /// contact is removed and the navigation cleared. Nothing is saved.
    /// </summary>
    public async Task ExcludeHrComponent(HrComponentModel hrComponent)
    {
        if (hrComponent is null)
        {
            throw new ArgumentNullException(nameof(hrComponent));
        }

        if (hrComponent.HrComponentContact is null)
        {
            throw new ArgumentNullException(nameof(hrComponent));
        }

        var contacts = await _context.HrComponentContact
            .Where(c => c.HrComponentModel.CompanyId == hrComponent.CompanyId)
            .Where(c => c.Id != hrComponent.HrComponentContact.Id)
            .OrderBy(c => c.Order)
            .ToListAsync();

        var contactIds = contacts.Select(c => c.Id).ToList();

        contacts.OrderList(contactIds);

        _context.Remove(hrComponent.HrComponentContact);
        hrComponent.HrComponentContact = null;
    }

    /// <summary>
    /// The next group Order is the company's current maximum plus one, or 0 when the company has no
    /// groups. For example, a maximum of 4 gives 5. The nullable cast lets MaxAsync return null on
    /// an empty set instead of throwing.
    /// </summary>
    private async Task<short> GetGroupNewIndex(Guid companyId)
    {
        var index = await _context.HrComponentContactGroups
            .Where(c => c.CompanyId == companyId)
            .MaxAsync(c => (short?)c.Order);

        return (short)(index.GetValueOrDefault(-1) + 1);
    }

    /// <summary>
    /// Same rule as GetGroupNewIndex, counted per company and per contact group.
    /// </summary>
    private async Task<short> GetHrContactNewIndex(Guid companyId, int groupId)
    {
        var index = await _context.HrComponentContact
            .Where(c => c.HrComponentModel.CompanyId == companyId)
            .Where(c => c.HrComponentContactGroupId == groupId)
            .MaxAsync(c => (short?)c.Order);

        return (short)(index.GetValueOrDefault(-1) + 1);
    }

    /// <summary>
    /// Gives the company's worker role a NoRights entry with the given source, unless an entry with
    /// that source and role already exists. For logical and attribute components the entry goes on
    /// the component itself. For elements it goes on each linked attribute, so Attributes with
    /// their Attribute and Roles must be loaded. Without a worker role nothing happens. Nothing is
    /// saved.
    /// </summary>
    public async Task AddDefaultEmployeeRole(HrComponentModel component,
        ApplicationRoleHrComponentModelSource source)
    {
        var workerRole = await _companyRepository.GetWorkerRole(component.CompanyId);

        if (workerRole is null)
        {
            return;
        }

        if (component.Type == HrComponentType.Logical || component.Type == HrComponentType.Attribute)
        {
            if (!component.Roles.Any(r => r.Source == source && r.ApplicationRoleId == workerRole.Id))
            {
                component.Roles.Add(new ApplicationRoleHrComponentModel(workerRole.Id,
                    ApplicationRoleHrAccess.NoRights, source));
            }
        }
        else
        {
            foreach (var attrToELe in component.Attributes)
            {
                if (!attrToELe.Attribute.Roles.Any(r => r.Source == source && r.ApplicationRoleId == workerRole.Id))
                {
                    attrToELe.Attribute.Roles.Add(new ApplicationRoleHrComponentModel(workerRole.Id,
                        ApplicationRoleHrAccess.NoRights, source));
                }
            }
        }
    }

    /// <summary>
    /// Throws if the component already has a contact. The new contact takes the next Order in the
    /// group and is attached through the navigation, so saving the context persists it.
    /// </summary>
    public async Task<HrComponentContact> IncludeHrComponent(HrComponentModel hrComponent, int groupId)
    {
        if (hrComponent is null)
        {
            throw new ArgumentNullException(nameof(hrComponent));
        }

        if (hrComponent.HrComponentContact is not null)
        {
            throw new InvalidOperationException("HrComponent already included to the company.");
        }

        var index = await GetHrContactNewIndex(hrComponent.CompanyId, groupId);

        var contact = new HrComponentContact
        {
            HrComponentContactGroupId = groupId,
            Order = index
        };

        hrComponent.HrComponentContact = contact;
        return contact;
    }

    /// <summary>
    /// Both branches load the same graph, and includeUsers only adds HrComponentContactUsers, which
    /// Remove checks. Attributes is included several times to reach different navigations under
    /// each attribute. The result is null when the id is not found.
    /// </summary>
    public async Task<HrComponentModel?> FindById(int id, bool includeUsers = false)
    {
        if (includeUsers)
        {
            return await _context.HrComponents
                    .Include(x => x.RatingDescriptions)
                    .Include(x => x.Attributes)
                    .ThenInclude(x => x.Attribute)
                    .ThenInclude(x => x.RatingDescriptions)
                    .Include(c => c.Roles)
                    .Include(c => c.Attributes)
                    .ThenInclude(x => x.Attribute)
                    .ThenInclude(c => c.Roles)
                    .Include(c => c.Attributes).ThenInclude(x => x.Attribute)
                    .ThenInclude(c => c.HrComponentDictionary).ThenInclude(c => c!.Values)
                    .Include(c => c.HrComponentContact)
                    .Include(c => c.HrComponentContactUsers)
                    .Include(c => c.HrComponentDictionary).ThenInclude(c => c!.Values)
                    .AsSplitQuery()
                    .FirstOrDefaultAsync(c => c.Id == id);
        }

        return await _context.HrComponents
                .Include(x => x.RatingDescriptions)
                .Include(x => x.Attributes)
                .ThenInclude(x => x.Attribute)
                .ThenInclude(x => x.RatingDescriptions)
                .Include(c => c.Roles)
                .Include(c => c.Attributes).ThenInclude(x => x.Attribute)
                .ThenInclude(c => c.Roles)
                .Include(c => c.Attributes).ThenInclude(x => x.Attribute)
                .ThenInclude(c => c.HrComponentDictionary).ThenInclude(c => c!.Values)
                .Include(c => c.HrComponentContact)
                .Include(c => c.HrComponentDictionary).ThenInclude(c => c!.Values)
                .AsSplitQuery()
                .FirstOrDefaultAsync(c => c.Id == id);
    }

    /// <summary>
    /// Returns only the company's element components, as short models ordered by name.
    /// </summary>
    public async Task<List<HrShortElementModel>> GetGroupedElements(Guid companyId)
    {
        return await _context.HrComponents
            .Where(c => c.Type == HrComponentType.Element)
            .Where(c => c.CompanyId == companyId)
            .Select(c => new HrShortElementModel()
            {
                Id = c.Id,
                Name = c.Name,
                Description = c.Description
            })
            .OrderBy(c => c.Name)
            .ToListAsync();
    }

    public async Task<bool> IsElementAddedToContactModule(int id)
    {
        return await _context.HrComponentContact.AnyAsync(c => c.HrComponentModelId == id);
    }

    /// <summary>
    /// Reads the parent's linked attribute ids first, then returns those components of Attribute
    /// type as short models, ordered by name and tagged with parentId.
    /// </summary>
    public async Task<List<HrShortElementModel>> GetAttributes(int parentId)
    {
        var parent = await _context.HrComponents.Select(c => new { c.Id, Attributes = c.Attributes.Select(att => att.AttributeId).ToList() })
            .FirstOrDefaultAsync(c => c.Id == parentId);

        const HrComponentType type = HrComponentType.Attribute;
        var attributes = await _context.HrComponents
            .Where(c => c.Type == type)
            .Where(c => parent!.Attributes.Contains(c.Id))
            .Select(c => new HrShortElementModel()
            {
                Id = c.Id,
                Name = c.Name,
                Description = c.Description,
                ParentId = parentId
            })
            .OrderBy(c => c.Name)
            .ToListAsync();
        
        return attributes;
    }

    /// <summary>
    /// Loads the component untracked in one query, without splitting, and hands it to
    /// HrComponentModelResourceMapper.ToResource.
    /// </summary>
    public async Task<HrComponentModelResource?> GetComponentById(int id)
    {
        var component = await _context.HrComponents
                .AsNoTracking()
                .Include(x => x.RatingDescriptions)
                .Include(c => c.Roles)
                .Include(c => c.Attributes)
                .Include(c => c.HrComponentContact)
                .Include(c => c.Attributes)
                .Include(c => c.HrComponentDictionary)
                .ThenInclude(c => c!.Values)
                .FirstOrDefaultAsync(x => x.Id == id);

        return HrComponentModelResourceMapper.ToResource(component);
    }

    /// <summary>
    /// Keeps a company component when its ElementId is null or negative, or when it is positive and
    /// its MxKdType is neither 0 nor 8. An ElementId of 0 is always left out. Without attributes,
    /// each component is mapped on its own. With attributes, Attributes are included and
    /// CompanyService does the grouping.
    /// </summary>
    public async Task<ICollection<HrComponentModelResource>> GetAllComponents(Guid companyId,
        bool includeAttributes)
    {
        var baseQuery = _context.HrComponents
            .AsSplitQuery()
            .Include(x => x.RatingDescriptions)
            .Include(c => c.Roles)
            .Include(c => c.HrComponentContact)
            .Include(c => c.HrComponentDictionary)
            .ThenInclude(c => c!.Values)
            .Where(c => c.CompanyId == companyId)
            .Where(c => (c.ElementId > 0 && (int)c.MxKdType != 0 && (int)c.MxKdType != 8) || c.ElementId < 0
                        || c.ElementId == null)
            .OrderBy(c => c.Name)
            .AsNoTracking();

        if (!includeAttributes)
        {
            return (await baseQuery.ToListAsync())
                .Select(c => HrComponentModelResourceMapper.ToResource(c)).ToList();
        }
        
        var allComponentsWithHrComponentAttributes = await baseQuery
            .Include(x => x.Attributes)
            .ToListAsync();

        var companyService = new CompanyService(_mapper);

        return companyService.GetGroupedHrComponentsFromAllHrComponents(allComponentsWithHrComponentAttributes);
    }

    /// <summary>
    /// Finds the grouped element and the attribute by their ElementId within the company. A missing
    /// grouped element returns an empty string, while a missing attribute throws NotFoundException.
    /// It then returns the user's value for that attribute under that grouped element.
    /// </summary>
    public async Task<string> GetHrComponentValue(string userId, Guid companyId, int hrGrouppedElementId,
        int hrAttributeElementId, DateTime dateToCheck)
    {
        var res = "";
        var hrGrouppedModelId = 0;

        var hrGrouppedModel = await _context.HrComponents
                .Where(x => x.CompanyId == companyId)
                .Select(x => new { x.Id, x.ElementId })
                .FirstOrDefaultAsync(c => c.ElementId == hrGrouppedElementId);

        if (hrGrouppedModel is not null)
        {
            hrGrouppedModelId = hrGrouppedModel.Id;
        }
        else
        {
            return res;
        }

        var hrModel = await _context.HrComponents
            .Where(x => x.CompanyId == companyId)
            .Select(x => new { x.Id, x.ElementId })
            .FirstOrDefaultAsync(c => c.ElementId == hrAttributeElementId);

        if (hrModel == null)
        {
            throw new NotFoundException(nameof(hrModel), hrAttributeElementId);
        }

        // A value is valid when its start is null or on or before dateToCheck, and its end is null
        // or on or after it. For example, start on day 10 and end on day 20 matches a check on day
        // 15 but not on day 21. If several values match, any one of them is returned, since there
        // is no ordering.
        var value = await _context.HrComponentUserValue.Where(c => c.HrComponentUser.HrComponentModelId == hrModel.Id &&
                                                                    c.ParentId == hrGrouppedModelId &&
                                                                    c.HrComponentUser.ApplicationUserId == userId &&
                                                                    ((c.EndDate == null &&
                                                                      (c.StartDate == null ||
                                                                       c.StartDate <= dateToCheck)) ||
                                                                     ((c.StartDate <= dateToCheck ||
                                                                       c.StartDate == null) &&
                                                                      c.EndDate >= dateToCheck)))
            .Select(x => new { x.Value })
            .FirstOrDefaultAsync();

        if (value is not null)
        {
            res = value.Value;
        }

        return res;
    }

    /// <summary>
    /// Picks the brief form. If UseExpirationStartDate is set, it uses date fields. If dictionary
    /// values are chosen and DictionaryId is set, it uses dictionary-filtered values. Otherwise it
    /// uses plain element values. The helpers can return null, and that null is passed through.
    /// </summary>
    public List<ElementDateBrief> GetElementString(string userId, HrComponentNotification notification)
    {
        var elementValues = new List<ElementDateBrief>();

        var user = _cache.FindUser(userId);

        if (notification.UseExpirationStartDate is not null)
        {
            return
                DateTypeElementDateBriefs(notification,user, elementValues);
        }

        if (notification.ElementDictionaryValues.Count > 0)
        {
            if (notification.DictionaryId != null)
                return DictionaryElementDateBriefs(notification,user, elementValues);
        }

        return ElementDateBriefs(notification,user, elementValues);
    }

    /// <summary>
    /// Takes the cached user's values whose ParentId equals the notification's ElementId and
    /// returns null when there are none. Each value gives a brief with its start or end date,
    /// depending on UseExpirationStartDate, formatted yyyy-MM-dd, plus its Guid and the flag that
    /// ColorSpecifiedProp reads.
    /// </summary>
    private List<ElementDateBrief>? DateTypeElementDateBriefs(HrComponentNotification notification,ApplicationUser user, List<ElementDateBrief> elementValues)
    {
        string? endDate = null, startDate = null;

        var element = user.HrComponentContactUsers.SelectMany(x => x.Values).Where(x => x.ParentId == notification.ElementId).ToArray();

        if (element.Length == 0)
        {
            return null;
        }

        foreach (var el in element)
        {
            if (el.EndDate != null)
            {
                endDate = el.EndDate.Value.ToString("yyyy-MM-dd");
            }
            
            if (el.StartDate != null)
            {
                startDate = el.StartDate.Value.ToString("yyyy-MM-dd");
            }

            elementValues.Add(new ElementDateBrief(notification.UseExpirationStartDate.Value ? startDate : endDate, el.Guid.ToString(), notification.UseExpirationStartDate.Value));
        }

        return elementValues;
    }

    /// <summary>
    /// Reads the user's values of the dictionary component and keeps those whose Value is among the
    /// notification's chosen dictionary values. For each kept value's Guid, it takes the element
    /// value with the same Guid and turns it into a brief. For example, a kept dictionary value
    /// with Guid G and an element value with Guid G yield one brief with the element value's text.
    /// Missing or empty element values are skipped, and the method returns null when no dictionary
    /// value matches.
    /// </summary>
    private List<ElementDateBrief>? DictionaryElementDateBriefs(HrComponentNotification notification,ApplicationUser user, List<ElementDateBrief> elementValues)
    {

        var dictValues =user
            .GetElementValues(notification.DictionaryId!.Value, notification.ParentId,
                _cacheManager).ToList();

        var servicedValues = notification.ElementDictionaryValues.Select(x => x.Value).ToArray();

        var usersDictesElements = dictValues.Where(x => servicedValues.Contains(x.Value)).ToArray();

        if (!usersDictesElements.Any())
        {
            return null;
        }

        var dictValuesGuids = usersDictesElements.Select(x => x.Guid).ToArray();

        if (dictValuesGuids.Length == 0)
        {
            return null;
        }

        var values = user
            .GetElementValues(notification.ElementId!.Value, notification.ParentId,
                _cacheManager).ToList();

        foreach (var guid in dictValuesGuids)
        {
            if (!guid.HasValue) continue;

            var expValue = values.FirstOrDefault(x => x.Guid == guid)?.Value;

            if (string.IsNullOrEmpty(expValue)) continue;

            elementValues.Add(new ElementDateBrief(expValue, guid.ToString()));
        }

        return elementValues;
    }

    /// <summary>
    /// Returns null when the notification has no ElementId or the user has no values for it.
    /// Otherwise each element value becomes a brief carrying its text and Guid.
    /// </summary>
    private List<ElementDateBrief>? ElementDateBriefs(HrComponentNotification notification,ApplicationUser user, List<ElementDateBrief> elementValues)
    {
        if (notification.ElementId is null)
        {
            return null;
        }

        var values = user.GetElementValues(notification.ElementId.Value, notification.ParentId, _cacheManager);
        
        if (values is null)
        {
            return null;
        }

        foreach (var el in values)
        {
            elementValues.Add(new ElementDateBrief(el.Value, el.Guid.ToString()));
        }

        return elementValues;
    }

    /// <summary>
    /// A brief without IsStartDateField, as built for plain and dictionary briefs, colors the whole
    /// row. Otherwise only the start or end date field is colored, and only when that date is
    /// present; if it is absent, its color is cleared to null. groupedData is passed by ref, so
    /// these assignments land in the caller's variable.
    /// </summary>
    public void ColorSpecifiedProp(ref GroupedData groupedData, ElementDateBrief elementBrief,  string color)
    {
        if (elementBrief.IsStartDateField is null)
        {
            groupedData.Color = color;
            return;
        }

        if (elementBrief.IsStartDateField.Value)
        {
            groupedData.StartDateColor = groupedData.StartDate != null ? color : null;
        }
        else
        {
            groupedData.EndDateColor = groupedData.EndDate != null ? color : null;
        }
    }
}
