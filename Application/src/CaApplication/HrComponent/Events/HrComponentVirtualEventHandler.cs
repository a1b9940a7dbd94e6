/*
 * Keeps virtual HR component values in step with the base values they copy. When a virtual
 * component or one of its attributes is added, virtual values are built from the company's cached
 * base values. When a base value is added, imported, updated or removed, its virtual copies are
 * created, changed or deleted. Every handler except the attribute-removed one only changes
 * entities in the shared context, so those changes persist once that context is saved. The
 * attribute-removed handler deletes rows in the database at once.
 */
using Application.Abstractions;
using Application.Core.Container;
using Application.Extensions;
using Domain;
using Domain.Enums;
using Domain.HrComponents;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponent.Events;

public sealed class HrComponentVirtualEventHandler : 
    INotificationHandler<HrComponentVirtualCreatedEvent>, 
    INotificationHandler<HrComponentValueUpdatedEvent>,
    INotificationHandler<HrComponentUserValuePreviousChangingEvent>,
    INotificationHandler<HrComponentVirtualAttributeAddedEvent>,
    INotificationHandler<HrComponentVirtualAttributeRemovedEvent>

{
    #region ctor
    
    private IAppDbContext _context;
    private ICache _cache;

    public HrComponentVirtualEventHandler(IAppDbContext context, ICache cache)
    {
        _context = context;
        _cache = cache;
    }

    #endregion

    /// <summary>
    /// For each cached base value of the virtual component's base model under the same attribute
    /// parent, this ensures the owner has a component user on the virtual component. It then adds a
    /// virtual value copying the base one.
    /// </summary>
    public Task Handle(HrComponentVirtualCreatedEvent notification, CancellationToken cancellationToken)
    {
        var values = GetBaseUserValuesAsync(notification.VirtualComponent.Base,
            notification.VirtualComponent.AttributeParentId, cancellationToken);

        // Existing virtual component users are keyed by application user id. ToDictionary throws
        // ArgumentException if the cache holds two of them for the same person.
        var componentUsers = _cache.GetUsersByCompany(notification.VirtualComponent.CompanyId)
            .SelectMany(x => x.HrComponentContactUsers)
            .Where(x => x.HrComponentModelId == notification.VirtualComponent.Id)
            .ToDictionary(x => x.ApplicationUserId);

        foreach (var userValueBaseNew in values)
        {
            if (!componentUsers.TryGetValue(userValueBaseNew.HrComponentUser.ApplicationUserId, out var user))
            {
                user = new HrComponentUser
                {
                    HrComponentModel = notification.VirtualComponent,
                    ApplicationUserId = userValueBaseNew.HrComponentUser.ApplicationUserId
                };
                
                // The new user also goes into the map, so a second base value of the same person
                // reuses it instead of creating another.
                _context.HrComponentUser.Add(user);
                
                componentUsers.Add(userValueBaseNew.HrComponentUser.ApplicationUserId, user);
            }
            
            // The virtual Guid is computed from the base value's Guid by ToDeterministicAnalog
            // rather than generated fresh.
            var virtualUserValue = new HrComponentUserVirtualValue(userValueBaseNew,
                userValueBaseNew.HrComponentDictionaryValueId)
            {
                Parent = notification.GroupedVirtualComponent,
                Guid = userValueBaseNew.Guid.ToDeterministicAnalog()
            };
            
            user.Values.Add(virtualUserValue);
        }

        return Task.CompletedTask;
    }

    public Task Handle(HrComponentValueUpdatedEvent notification, CancellationToken cancellationToken)
    {
        var realComponentUser = notification.BaseComponentUser;

        // Values of a virtual component are not propagated any further; only base components feed
        // virtual ones.
        if (realComponentUser.HrComponentModel.Type == HrComponentType.Virtual)
        {
            return Task.CompletedTask;
        }
        
        switch (notification.CommandType)
        {
            // A value imported from the ERP is a new value too.
            case UserApplicationHrValueCommandType.AddNew:
            case UserApplicationHrValueCommandType.Import:
            {
                // Only virtual models built on the changed value's attribute are recalculated. For
                // example, a value with ParentId 5 touches models whose AttributeParentId is 5 and
                // skips those with 7.
                var virtualModelsToCalculate = realComponentUser.HrComponentModel.VirtualModels
                    .Where(x => x.AttributeParentId == notification.UserValue.ParentId).ToList();

                var virtualModelsIds = virtualModelsToCalculate.Select(x => x.Id);

                // Existing virtual component users come from the cached user, and this list grows
                // as users are created below.
                var virtualComponentUsers = _cache.FindUser(realComponentUser.ApplicationUserId).HrComponentContactUsers
                    .Where(x => virtualModelsIds.Contains(x.HrComponentModelId)).ToList();
                
                foreach (var virtualModelToCalculate in virtualModelsToCalculate)
                {                                
                    // Может состоять из множества атрибутов которые могут состоять из множества значений типа который мы нашли
                    foreach (var parent in virtualModelToCalculate.Parents)
                    {
                        // The lookup runs per parent, so a user created for the first parent is
                        // found for the next. With two parents and no existing user, the first
                        // pass creates a user with Id 0, and the second adds its value to that
                        // same user's Values.
                        var virtualComponentUser = virtualComponentUsers
                            .FirstOrDefault(x => x.HrComponentModelId == virtualModelToCalculate.Id);

                        var virtualValue = new HrComponentUserVirtualValue(notification.UserValue);

                        //trying to reuse existed virtual component user or create a new one
                        if (virtualComponentUser is null)
                        {
                            // There are three cases. With no user yet, one is created with the
                            // value in its Values. A user with Id 0 is still unsaved, so the value
                            // is inserted through its Values. A saved user gets the value linked
                            // by HrComponentUserId and added to the context directly.
                            virtualComponentUser = new HrComponentUser
                            {
                                HrComponentModelId = virtualModelToCalculate.Id,
                                ApplicationUserId = realComponentUser.ApplicationUserId
                            };
                            
                            virtualComponentUsers.Add(virtualComponentUser);
                            _context.HrComponentUser.Add(virtualComponentUser);
                            
                            virtualComponentUser.Values.Add(virtualValue);
                        }
                        else if (virtualComponentUser.Id == 0)
                        {
                            virtualComponentUser.Values.Add(virtualValue);
                        }
                        else
                        {
                            virtualValue.HrComponentUserId = virtualComponentUser.Id;
                            _context.HrComponentUserValue.Add(virtualValue);
                        }
                        
                        // ParentId and Guid are set after the value is attached, which works
                        // because nothing is saved here. Each parent's copy gets a Guid computed
                        // from the same base Guid.
                        virtualValue.ParentId = parent.GroupedElementId;
                        virtualValue.Guid = notification.UserValue.Guid.ToDeterministicAnalog();
                    }
                }
                
                break;
            }
            case UserApplicationHrValueCommandType.UpdateOld:
                // Here only Value and the dictionary value id are copied. For UpdateOld, the
                // previous-changing handler also copies the dates.
                foreach (var virtualValue in notification.UserValue.VirtualValues)
                {
                    var virtualUserValue = (HrComponentUserValue)virtualValue;
                    virtualUserValue.Value = notification.UserValue.Value;
                    virtualUserValue.HrComponentDictionaryValueId = notification.UserValue.HrComponentDictionaryValueId;
                }

                break;
            
            case UserApplicationHrValueCommandType.RemoveOld:
                // Only the virtual values held in the base value's VirtualValues collection are
                // removed.
                _context.HrComponentUserValue.RemoveRange(notification.UserValue.VirtualValues);
                break;
                
            default:
                // Any command type other than Added, Imported, Updated or Removed is rejected.
                throw new ArgumentOutOfRangeException();
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Reads from the cache, not the database. It takes the values of each cached user's component
    /// user on the given model whose ParentId equals the attribute parent (null matches null) and
    /// that hold non-blank text or a dictionary value. The result is deferred and is evaluated when
    /// the caller enumerates it.
    /// </summary>
    private IEnumerable<HrComponentUserValue> GetBaseUserValuesAsync(HrComponentModel hrComponentModel,
        int? attributeParentId, CancellationToken cancellationToken = default)
    {
        return _cache.GetUsersByCompany(hrComponentModel.CompanyId).SelectMany(x => x.HrComponentContactUsers)
            .Where(x => x.HrComponentModelId == hrComponentModel.Id)
            .SelectMany(x => x.Values)
            .Where(x => x.ParentId == attributeParentId
                        && (!string.IsNullOrWhiteSpace(x.Value) || x.HrComponentDictionaryValueId != null));
    }

    /// <summary>
    /// Propagates changes of a base value to its virtual values
    /// </summary>
    public async Task Handle(HrComponentUserValuePreviousChangingEvent notification, CancellationToken cancellationToken)
    {
        // Virtual values are read from the database by BaseValueId rather than through a
        // navigation, then changed according to the command type.
        var virtualValues = await _context.HrComponentUserValue.OfType<HrComponentUserVirtualValue>()
            .Where(x => x.BaseValueId == notification.BaseValue.Id).ToListAsync(cancellationToken);

        foreach (var virtualValue in virtualValues)
        {
            // The switch runs per value, so an unsupported command type throws only when at least
            // one virtual value exists; with none, nothing happens. AddNew copies only EndDate.
            switch (notification.CommandType)
            {
                case UserApplicationHrValueCommandType.AddNew:
                    virtualValue.EndDate = notification.BaseValue.EndDate;
                    break;
                
                case UserApplicationHrValueCommandType.UpdateOld:
                    virtualValue.EndDate = notification.BaseValue.EndDate;
                    virtualValue.StartDate = notification.BaseValue.StartDate;
                    virtualValue.Value = notification.BaseValue.Value;
                    virtualValue.HrComponentDictionaryValueId = notification.BaseValue.HrComponentDictionaryValueId;
                    break;
                
                case UserApplicationHrValueCommandType.RemoveOld:
                    _context.HrComponentUserValue.Remove(virtualValue);
                    break;
                
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    public async Task Handle(HrComponentVirtualAttributeAddedEvent notification, CancellationToken cancellationToken)
    {
        // Base is loaded explicitly before GetBaseUserValuesAsync reads its Id and CompanyId.
        await _context.Entry(notification.VirtualComponent).Reference(x => x.Base!)
            .LoadAsync(cancellationToken);
        
        var values = GetBaseUserValuesAsync(notification.VirtualComponent.Base, 
            notification.VirtualComponent.AttributeParentId, cancellationToken);

        var componentUsers = _cache.GetUsersByCompany(notification.VirtualComponent.CompanyId)
            .SelectMany(x => x.HrComponentContactUsers)
            .Where(x => x.HrComponentModelId == notification.VirtualComponent.Id)
            .ToDictionary(x => x.ApplicationUserId);

        foreach (var userValueBaseNew in values)
        {
            if (!componentUsers.TryGetValue(userValueBaseNew.HrComponentUser.ApplicationUserId, out var user))
            {
                user = new HrComponentUser
                {
                    HrComponentModel = notification.VirtualComponent,
                    ApplicationUserId = userValueBaseNew.HrComponentUser.ApplicationUserId
                };
                
                _context.HrComponentUser.Add(user);
                
                componentUsers.Add(userValueBaseNew.HrComponentUser.ApplicationUserId, user);
            }
            
            var virtualUserValue = new HrComponentUserVirtualValue(userValueBaseNew,
                userValueBaseNew.HrComponentDictionaryValueId)
            {
                Parent = notification.GroupedElement,
                Guid = userValueBaseNew.Guid.ToDeterministicAnalog()
            };

            // For a component user that already has a database id, the value gets the foreign key
            // and is added to the context directly. For a user created above with Id 0, adding it
            // to Values is enough for it to be inserted with that user.
            if (user.Id > 0)
            {
                virtualUserValue.HrComponentUserId = user.Id;
                _context.HrComponentUserValue.Add(virtualUserValue);
            }

            // The value also goes into Values in both cases, so the in-memory user holds it.
            user.Values.Add(virtualUserValue);
        }
    }

    public Task Handle(HrComponentVirtualAttributeRemovedEvent notification, CancellationToken cancellationToken)
    {
        // ExecuteDeleteAsync sends one DELETE straight away, outside the change tracker. Entities
        // already loaded keep their state, and pending tracked changes are not saved by it. The
        // delete covers every user's values under the grouped element for this virtual component.
        return _context.HrComponentUserValue
            .Where(x => x.ParentId == notification.GroupedElement.Id &&
                        x.HrComponentUser.HrComponentModelId == notification.VirtualComponent.Id)
            .ExecuteDeleteAsync(cancellationToken);
    }
}
