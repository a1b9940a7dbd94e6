/*
 * Records a user's values for an HR component: a single element, or every non-virtual sub-element
 * of a grouped element. Handle loads the component with its dictionaries and virtual models, then
 * runs the local RecourseCall for each element. RecourseCall finds the user's latest stored value
 * through GetLastValue and passes it to HandlePreviousValue, which removes, rewrites or closes it;
 * for other command types it also appends a new HrComponentUserValue. Dictionary-typed values are
 * turned into dictionary links by AddDictionaryValue. Everything is saved in one SaveChangesAsync,
 * then the user's cache entry is rebuilt, and the company structure cache too when a dictionary
 * entry was added on the fly.
 */
using System.Linq.Expressions;
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Controllers;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Container;
using Application.Core.Solid;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using Domain.Hr;
using Domain.HrComponents;
using Domain.ToRemove;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Application.Core.Exceptions;

namespace Application.CaApplication.HrComponentValues.Commands.CreateHrComponentValue;

public class CreateHrComponentValueCommandHandler(
    IAppDbContext context,
    ICache userCache,
    IApplicationUserRepository userRepository,
    ICompanyRepository companyRepository,
    ICurrentUserService currentUserService,
    ICacheManager cacheManager) : IRequestHandler<CreateHrComponentValueCommand>
{
    private readonly IAppDbContext _context = context;
    private readonly ICache _userCache = userCache;
    private readonly IApplicationUserRepository _userRepository = userRepository;
    private readonly ICompanyRepository _companyRepository = companyRepository;
    private readonly ICurrentUserService _currentUserService = currentUserService;
    private readonly ICacheManager _cacheManager = cacheManager;

    public async Task Handle(CreateHrComponentValueCommand request, CancellationToken cancellationToken)
    {
        // Resubmitting exactly the stored values of an existing multi-value entry, other than for
        // removal, is a no-op: nothing is saved and no cache is refreshed.
        if (request.CommandType != UserApplicationHrValueCommandType.RemoveOld && IsDuplicateValues(request)) return;
        
        // Sub-elements are loaded with their own virtual models and dictionary values because
        // RecourseCall and AddDictionaryValue read them in memory. AsSplitQuery loads the many
        // collection includes in separate queries.
        var hrComponent = await _context.HrComponents
            .Include(x => x.VirtualModels).ThenInclude(x => x.Parents)
            .Include(x => x.HrComponentDictionary).ThenInclude(x => x!.Values)
            .Include(x => x.Attributes).ThenInclude(x => x.Attribute).ThenInclude(x => x.VirtualModels)
                .ThenInclude(x => x.Parents)
            .Include(x => x.Attributes).ThenInclude(x => x.Attribute).ThenInclude(x => x.HrComponentDictionary)
                .ThenInclude(x => x!.Values)
            .AsSplitQuery()
            .FirstOrDefaultAsync(x => x.Id == request.HrComponentId, cancellationToken);
                
        if (hrComponent is null) throw new NotFoundException(nameof(hrComponent), request.HrComponentId);

        // Only AddNew is blocked here; UpdateOld and RemoveOld still reach existing values.
        if (hrComponent.DisallowAddNewValues && request.CommandType == UserApplicationHrValueCommandType.AddNew)
        {
            throw new SepException("Adding new values is disallowed for this HR component.");
        }

        // Time parts are dropped so start and end dates compare as whole days in
        // HandlePreviousValue.
        var startDate = request.StartDate?.ToDateTime().Date;
        var endDate = request.EndDate?.ToDateTime().Date;
        var reloadDictionaries = false;

        // For single-value components the request Guid is discarded, so GetLastValue returns the
        // latest value of any entry, and new values are forced to Insert unless they were
        // submitted as Delete.
        var forseOperationType = false;
        if (!hrComponent.Multivalue)
        {
            request.Guid = null;
            forseOperationType = true;
        }
        
        // One Guid is shared by every sub-element in this call, so the new values of a grouped
        // entry carry the same Guid and form one multi-value row.
        var guidParam = Guid.NewGuid();
        
        // Components of any other type, and virtual models, get no value changes; the save and the
        // cache refresh still run.
        if (hrComponent.Type == HrComponentType.GroupedElement)
        {
            foreach (var subElement in hrComponent.Attributes.Where(x => x.Attribute is not HrComponentVirtualModel))
            {
                await RecourseCall(subElement.Attribute, guidParam);
            }
        }
        else if (hrComponent.Type == HrComponentType.Element && hrComponent is not HrComponentVirtualModel)
        {
            await RecourseCall(hrComponent, guidParam);
        }

        await _context.SaveChangesAsync(cancellationToken);

        // The cache entry is rebuilt only after saving, so it reflects the values just written.
        var userModel = await _userRepository.FindByIdAsync(request.UserId, true);
        _userCache.UpdateOrCreateUser(userModel);

        if (reloadDictionaries)
        {
            var data = await _companyRepository
                .GetInfoStructureAndContacModule(_currentUserService.CompanyId!.Value.ToString());
            _userCache.FillStructureAndContactModule(_currentUserService.CompanyId!.Value.ToString(), data!);
        }

        return;

        async Task RecourseCall(HrComponentModel hrComponentModel, Guid guidParam)
        {
            // Submitted values are matched by component id; null means the request carries nothing
            // for this element.
            var componentValue = request.Values.FirstOrDefault(x => x.Id == hrComponentModel.Id);
            var isCalculatedComponent = hrComponentModel.Type == HrComponentType.Calculated;
            // The ERP flag comes from the outer component, so sub-elements follow their group's
            // ERP status.
            var hasErpId = hrComponent.ElementId > 0;

            // The previous value is handled only when an existing entry is edited (Guid given) or
            // the component holds a single value; a brand-new multi-value entry goes straight to
            // insertion.
            if (!hrComponent.Multivalue || request.Guid is not null)
            {
                var setDefaultValue = false;

                // When nothing was submitted, the keep-default flag is read from the attribute
                // link to this parent for calculated sub-elements, and otherwise from the item row
                // by component id. If no row is found, the flag stays false.
                if (componentValue is null && isCalculatedComponent)
                {
                    var entry = await _context.ApplicationHrItemAttributes
                        .Select(x => new
                        {
                            x.HrComponentId,
                            x.HrComponentParentId,
                            x.SetDefaultValue
                        })
                        .FirstOrDefaultAsync(
                            x => x.HrComponentId == hrComponentModel.Id &&
                                 x.HrComponentParentId == hrComponent.Id, cancellationToken);

                    if (entry != null)
                    {
                        setDefaultValue = entry.SetDefaultValue;
                    }
                }
                else if (componentValue is null)
                {
                    var entry = await _context.ApplicationHrItems
                        .Select(x => new
                        {
                            x.HrComponentId,
                            x.SetDefaultValue
                        })
                        .FirstOrDefaultAsync(x => x.HrComponentId == hrComponentModel.Id, cancellationToken);

                    if (entry is not null)
                    {
                        setDefaultValue = entry.SetDefaultValue;
                    }
                }
                
                // The parent id is passed only for sub-elements, matching the ParentId written on
                // grouped values below.
                var (valueModel, valueId) = await GetLastValue(request.UserId, hrComponentModel.Id,
                    hrComponentModel.Id != request.HrComponentId ? request.HrComponentId : null, request.Guid, cancellationToken);

                if (valueId is not null) // value may be not exists, because deprecated
                {
                    // With nothing submitted and the default flag set, the stored value is carried
                    // forward: UpdateOld writes it back, and an added value copies it.
                    if (componentValue is null && setDefaultValue)
                    {
                        componentValue = valueModel;
                    }

                    var reloadDictionariesTemp = await HandlePreviousValue(request.CommandType, hrComponentModel, 
                        valueId.Value, startDate, endDate, componentValue?.Value, hasErpId, cancellationToken);

                    if (reloadDictionariesTemp)
                    {
                        reloadDictionaries = true;
                    }
                }
            }

            // Removal and update end here, so no new row is appended for them.
            if (request.CommandType == UserApplicationHrValueCommandType.RemoveOld 
                || request.CommandType == UserApplicationHrValueCommandType.UpdateOld)
            {
                return;
            }

            // Example: a submitted Delete stays Delete; a submitted Update on a single-value
            // component becomes Insert; a missing submitted value becomes Insert.
            var operationType = componentValue?.OperationType ?? HrDataOperationType.Insert;
            var newOperationType = operationType == HrDataOperationType.Delete 
                ? HrDataOperationType.Delete 
                : forseOperationType ? HrDataOperationType.Insert : operationType;
            
            var hrValue = new HrComponentUserValue()
            {
                Value = componentValue?.Value ?? string.Empty,
                DataIndex = request.DataIndex,
                StartDate = startDate,
                EndDate = endDate,
                ParentId = hrComponent.Type == HrComponentType.GroupedElement ? hrComponent.Id : null,
                Guid = request.Guid ?? guidParam,
                ValueIndex = request.Guid is null ? 0 : request.ValueIndex + 1,
                ErpStatus = hasErpId ? ErpSynchronizationStatus.NeedToBePostedToErp : ErpSynchronizationStatus.NothingToSend,
                OperationType = newOperationType
            };

            if (hrComponentModel.ValueType == ComponentValueType.Slownik)
            {
                AddDictionaryValue(hrComponentModel, hrValue, out var tempReloadDictionaries);
                if (tempReloadDictionaries)
                    reloadDictionaries = true;
            }

            // There is one HrComponentUser per user and component, created the first time a value
            // is added.
            var userComponent = await _context.HrComponentUser
                .FirstOrDefaultAsync(x => x.ApplicationUserId == request.UserId &&
                                          x.HrComponentModelId == hrComponentModel.Id, cancellationToken);

            if (userComponent is null)
            {
                userComponent = new HrComponentUser
                {
                    HrComponentModelId = hrComponentModel.Id,
                    ApplicationUserId = request.UserId
                };
                _context.HrComponentUser.Add(userComponent);
            }

            userComponent.HrComponentModel = hrComponentModel;
            userComponent.Values.Add(hrValue);

            // The event is raised only when virtual models depend on this component.
            if (hrComponentModel.VirtualModels.Count > 0)
            {
                userComponent.AddDomainEvent(new HrComponentValueUpdatedEvent(userComponent, hrValue));
            }
        }
    }
    
    /// <summary>
    /// Returns whether the company dictionaries must be reloaded; only UpdateOld can return true,
    /// through AssignValue.
    /// </summary>
    private async Task<bool> HandlePreviousValue(UserApplicationHrValueCommandType commandType, HrComponentModel hrComponentModel,
            int id, DateTime? startDate, DateTime? endDate, string? elementValue, bool hasErpId, CancellationToken cancellationToken)
    {
        var value = await _context.HrComponentUserValue.FindAsync([id], cancellationToken);
        if (value is null)
        {
            throw new NotFoundException(nameof(value), id);
        }

        switch (commandType)
        {
            case UserApplicationHrValueCommandType.RemoveOld:
                _context.HrComponentUserValue.Remove(value);
                break;
            case UserApplicationHrValueCommandType.UpdateOld:
                value.ErpStatus = hasErpId 
                    ? ErpSynchronizationStatus.NeedToBePostedToErp 
                    : ErpSynchronizationStatus.NothingToSend;
                return AssignValue(hrComponentModel, value, elementValue);
            default:
            {
                // A null new start makes the lifted comparison false, so the check is skipped. An
                // equal start date is rejected as well.
                if (value.StartDate >= startDate)
                {
                    throw new SepException(
                        "Start date of new value cannot be lower than start date of previous value.");
                }

                // Example: a new value starting on the 10th closes an open previous value on the
                // 9th. A previous value that already ended earlier keeps its end date. A null
                // start leaves the end as null.
                if (value.EndDate is null || value.EndDate >= startDate)
                {
                    value.EndDate = startDate?.AddDays(-1).Date;
                }

                value.AddDomainEvent(new HrComponentUserValuePreviousChangingEvent(value, commandType));
                break;
            }
        }

        return false;
    }

    /// <summary>
    /// Overwrites the stored text. For dictionary components with non-blank text it re-links the
    /// value through AddDictionaryValue, and otherwise drops any dictionary link. Returns the
    /// reload flag from AddDictionaryValue.
    /// </summary>
    private bool AssignValue(HrComponentModel hrComponentModel, HrComponentUserValue value, string? elementValue)
    {
        value.Value = elementValue;

        if (hrComponentModel.ValueType != ComponentValueType.Slownik ||
            string.IsNullOrWhiteSpace(elementValue))
        {
            value.HrComponentDictionaryValue = null;
            value.HrComponentDictionaryValueId = null;
            return false;
        }

        // The old key is cleared before AddDictionaryValue sets the link through the navigation
        // property.
        value.HrComponentDictionaryValueId = null;
        AddDictionaryValue(hrComponentModel, value, out var reloadDictionaries);
        return reloadDictionaries;
    }

    /// <summary>
    /// A null EndDate sorts as DateTime.MaxValue, so an open-ended value wins over closed ones, and
    /// otherwise the latest end date wins. A null guid matches any entry. The dto's Value prefers
    /// the dictionary text over the raw value, and ValueId stays null when nothing is stored.
    /// </summary>
    private async Task<(HrComponentValueDto Value, int? ValueId)> GetLastValue(string userId, int hrComponentId,
            int? parentId, Guid? guid, CancellationToken cancellationToken)
    {
        var value = await _context.HrComponentUserValue
            .Where(x => x.HrComponentUser.HrComponentModelId == hrComponentId
                        && x.HrComponentUser.ApplicationUserId == userId
                        && x.ParentId == parentId
                        && (guid == null || x.Guid == guid.Value))
            .Select(x => new
            {
                x.Id,
                x.Value,
                x.HrComponentDictionaryValueId,
                DictionaryValue = x.HrComponentDictionaryValue!.Value,
                EndDate = x.EndDate ?? DateTime.MaxValue
            }).OrderByDescending(x => x.EndDate)
            .FirstOrDefaultAsync(cancellationToken);

        var valueDgo = new HrComponentValueDto { Value = string.Empty, Id = hrComponentId };
        int? valueId = null;
        if (value is not null)
        {
            valueDgo.Value = value.DictionaryValue ?? value.Value ?? string.Empty;
            valueId = value.Id;
        }

        return (valueDgo, valueId);
    }
    
    /// <summary>
    /// Checks if component with children are equal with values that were inserted
    /// </summary>
    private bool IsDuplicateValues(CreateHrComponentValueCommand request)
    {
        // The cached user is assumed present; it is dereferenced without a check below.
        var userModel = _userCache.Find(request.UserId);
        // A request without a Guid creates a new entry, so it is never a duplicate.
        if (request.Guid is null)
            return false;

        var stringValue = string.Empty;
        foreach (var item in request.Values)
        {
            // Uses the same parent rule as GetLastValue: only sub-elements are looked up under the
            // requested component.
            var realComponentId = item.Id != request.HrComponentId ? request.HrComponentId : (int?)null;
            
            var result = userModel!.GetElementValues(item.Id, realComponentId, _cacheManager, 
                    stringValue, true)
                    .FirstOrDefault(x => x.Guid == request.Guid) 
                         ?? new ComponentValue<int>()
            { Value = stringValue};

            var value = result.Value ?? stringValue;
            // An empty stored value and a submitted "false" count as equal, as with an unset
            // checkbox.
            if ((string.IsNullOrWhiteSpace(value) && item.Value is "false"))
                continue;
            
            if (value != item.Value)
                return false;
        }

        // Reached when every item matched the cache; a request with no values also counts as a
        // duplicate.
        return true;
    }

    /// <summary>
    /// Blank text returns early and leaves the value untouched. Otherwise the text becomes a link
    /// to a dictionary entry, and reloadDictionaries reports whether a new entry was created.
    /// </summary>
    private void AddDictionaryValue(HrComponentModel hrComponent, HrComponentUserValue hrValue, 
        out bool reloadDictionaries)
    {
        reloadDictionaries = false;
        if (string.IsNullOrWhiteSpace(hrValue.Value))
            return;
        
        // The dictionary is created on demand and named after the component.
        hrComponent.HrComponentDictionary ??= new HrComponentDictionary(hrComponent.Name);
        var dictionary = hrComponent.HrComponentDictionary;

        // The match ignores case and trims the submitted text, so " Yes " matches "yes". A
        // quick-added entry keeps the untrimmed text.
        var dictionaryValue = dictionary.Values.FirstOrDefault(c => 
            string.Equals(c.Value, hrValue.Value?.Trim(), StringComparison.InvariantCultureIgnoreCase));
        if (dictionaryValue is not null)
        {
            hrValue.HrComponentDictionaryValue = dictionaryValue;
        }
        else if (hrComponent.AllowQuickDictElementAdd)
        {
            reloadDictionaries = true;
            
            var newDictionaryValue = new HrComponentDictionaryValue { Value = hrValue.Value };
            dictionary.Values.Add(newDictionaryValue);
            hrValue.HrComponentDictionaryValue = newDictionaryValue;
        }
        
        // The raw text is cleared for every non-blank value, so the dictionary link carries the
        // meaning from here on.
        hrValue.Value = null;
    }
}
