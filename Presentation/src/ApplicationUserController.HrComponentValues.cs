/*
 * Exposes HTTP endpoints for user administration and HR component values. Most of them pass a
 * request object to the mediator and turn its result into a response through FromResultAsync.
 * AddNewValueHrElement does its work inline: it checks the caller's rights, loads the target user
 * and the HR component, and converts Unix-millisecond dates. It then appends a new dated value for
 * each attribute of an operation component, or for a single attribute component, closing earlier
 * open values so periods do not overlap. After one save, the user is reloaded and the cache and
 * hub clients are updated, with a module reload only when a dictionary was created. LoadUserAvatar
 * checks photo metadata against cache headers before fetching and base64-encoding the photo.
 */
using Application.Controllers;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core.Authorization;
using Application.Core.Helpers;
using Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoAndDisplayName;
using Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoMetadata;
using Application.CaApplication.ApplicationUsers.Commands.RefreshAdLogins;
using Application.CaApplication.ApplicationUsers.Queries.GetUserCompany;
using Application.CaApplication.ApplicationUsers.Queries.GetUserHrComponentContactListHistory;
using Application.CaApplication.ApplicationUsers.Queries.GetUserHrComponentAttributes;
using Application.CaApplication.ApplicationUsers.Queries.GetUserHrComponentHistoryFromSettlementHrItem;
using Domain;
using Domain.Enums;
using Domain.Hr;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.CaApplication.ApplicationUsers.Commands.UpdateUserCompany;

namespace Presentation.Controllers;

public partial class ApplicationUserController:CoreController
{
    /// <summary>
    /// The command carries no parameters, so this endpoint only enforces the edit policy and relays
    /// the mediator result.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationUserDetailEdit)]
    [HttpGet("ad/refresh")]
    public async Task<IActionResult> RefreshAdLogins()
    {
        return await FromResultAsync(Mediator.Send(new RefreshAdLoginsCommand()));
    }

    /// <summary>
    /// The route userId and the body resource are copied into one command, so the handler receives
    /// both.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationUserDetailEdit)]
    [HttpPut("userCompany/{userId}")]
    public async Task<IActionResult> UpdateUserCompany(string userId, [FromBody] UpdateUserCompanyResource resource)
    {
        return await FromResultAsync(Mediator.Send(new UpdateUserCompanyCommand()
        {
            Resource = resource,
            UserId = userId
        }));
    }
    
    /// <summary>
    /// Read counterpart of the PUT above, keyed by the same route segment and guarded by the same
    /// edit policy.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationUserDetailEdit)]
    [HttpGet("userCompany/{userId}")]
    public async Task<IActionResult> GetUserCompany(string userId)
    {
        return await FromResultAsync(Mediator.Send(new GetUserCompanyQuery(){UserId = userId}));
    }
    
    /// <summary>
    /// Needs only an authenticated caller; componentId and parentId pass unchanged into the query
    /// together with the user id.
    /// </summary>
    [HttpGet("hrComponent/contact/value/{userId}/{componentId}/{parentId}/attributes")]
    [Authorize]
    public async Task<IActionResult> GetUserHrComponentAttributes(string userId, int componentId, int parentId)
    {
        return await FromResultAsync(Mediator.Send(new GetUserHrComponentAttributesQuery()
        {
            ComponentId = componentId,
            ParentId = parentId,
            UserId = userId
        }));
    }

    /// <summary>
    /// History is looked up by the settlement HR item id alone; no user id appears in the route.
    /// </summary>
    [HttpGet("hrComponent/settlementHrItem/{id}")]
    [Authorize]
    public async Task<IActionResult> GetUserHrComponentHistoryFromSettlementHrItem(int id)
    {
        return await FromResultAsync(Mediator.Send(new GetUserHrComponentHistoryFromSettlementHrItemQuery()
        {
            SettlementHrItemId = id
        }));
    }

    /// <summary>
    /// Same route shape as the attributes endpoint without its trailing segment, but guarded by the
    /// history policy instead of plain authentication.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanStructureAndContactUserDetailsHistory)]
    [HttpGet("hrComponent/contact/value/{userId}/{componentId}/{parentId}")]
    public async Task<IActionResult> GetUserHrComponentHistory(string userId, int componentId, int parentId)
    {
        return await  FromResultAsync(Mediator.Send(new GetUserHrComponentContactListHistoryQuery()
        {
            ComponentId = componentId,
            ParentId = parentId,
            UserId = userId
        }));
    }
    
    /// <summary>
    /// Appends a value to a user's HR component and returns 204 with no body. All entity changes
    /// are made on the loaded user and component, then saved once by the unit of work.
    /// </summary>
    [HttpPost("hrComponent/contact/value")]
    [Authorize]
    public async Task<IActionResult> AddNewValueHrElement([FromBody] CreateHrComponentValueViewModel model)
    {
        // can add to other user 
        var canAddOwn = CanAddValueToHrComponentOwn();
        // A caller needs at least one of the two rights to continue; the own-only right is
        // narrowed below to the caller's own user id.
        var canAddOthers = CanAddValueToHrComponentOthers();
        if (!canAddOwn && !canAddOthers)
            return Unauthorized();
        
        var userId = GetUserIdFromClaims();
        var companyId = GetCompanyIdFromClaims();
        // The company claim must hold a GUID string, since the Guid constructor throws on any
        // other format.
        var companyIdGuid = new Guid(companyId);
        
        var applicationUser = await _applicationUserRepository.FindByIdAsync(model.UserId,true);
        var component = await _hr.FindById(model.HrComponentId, false);
        // This runs before the null check, so a caller with only the own right who targets a
        // missing user gets Unauthorized: null?.Id never equals their id.
        if (!canAddOthers && applicationUser?.Id != userId)
            return Unauthorized();
        if (applicationUser == null) return NotFound();
        // A missing component yields 403 rather than 404.
        if (component== null) return Forbid();

        // Dates arrive as Unix milliseconds and are cut to the local calendar day. For example, an
        // instant at 23:30 UTC becomes the next day's date on a server running at UTC+2.
        DateTime? startDate = null;
        DateTime? endDate = null;
        if (model.StartDate != null)
            startDate = DateTimeOffset.FromUnixTimeMilliseconds(model.StartDate.Value).LocalDateTime.Date;
        
        if (model.EndDate != null)
            endDate = DateTimeOffset.FromUnixTimeMilliseconds(model.EndDate.Value).LocalDateTime.Date;

        /*
         * Reset module and reload ui if add new dictionary value
         */
        var reloadModule = false;
        // ElementId above zero marks the component as ERP-linked, so every value created below is
        // flagged for posting to the ERP; otherwise nothing is sent.
        var erpImportModule = component.ElementId > 0;
        // set default value to import to erp 
        var operationType = HrDataOperationType.Create;
        // if guid not null then it is update
        if (!string.IsNullOrWhiteSpace(model.Guid))
        {
            // A Guid from the client identifies an existing multivalue group, so the value is
            // recorded as an update.
            operationType = HrDataOperationType.Update;
        }
        
        // Operation components hold several attributes. One value is written per attribute, and
        // all of them share a new Guid so they form one record.
        if (component.Type == HrComponentType.Operation)
        {
            var guid = Guid.NewGuid();
            /*
             * For each attribute add new user values based on it's
             * attribute value
             */
            foreach (var att in component.Attributes)
            {
                // Values are matched to attributes by attribute name. An attribute absent from the
                // request keeps the user's last value if it is single-valued.
                var value = model.Values.FirstOrDefault(vp => vp.Key == att.Attribute.Name);
                if (value == null)
                {
                    // value should always have same value that was before
                    var existingUser = att.Attribute.HrComponentContactUsers.FirstOrDefault(hr => hr.ApplicationUserId == applicationUser.Id);
                    // Multivalue attributes are not carried over; they fall through to the empty
                    // value below.
                    if (existingUser != null && !att.Attribute.Multivalue)
                    {
                        // if last is not current then take last
                        if (existingUser.Values.Count>0)
                        {
                            // Last() follows the collection's current order, so the carried value
                            // is the most recently added one in memory, not necessarily the one
                            // with the latest date.
                            var lastExistingValue = existingUser.Values.Last();
                            if (lastExistingValue != null)
                            {
                                // get value by type
                                string valueTypeText = lastExistingValue.HrComponentDictionaryValueId == null 
                                    ? lastExistingValue.Value 
                                    : lastExistingValue.HrComponentDictionaryValue.Value;
                                // set for later use
                                value = new HrComponentValuePair() { Value = valueTypeText};
                            }
                        }
                        else
                        {
                            // A user record with no values carries an empty string forward.
                            value = new HrComponentValuePair(){Value = string.Empty};
                        }
                        
                    }
                }
                
                if (value == null)
                {
                    // Any attribute still without a value gets an empty string, so every attribute
                    // receives a row.
                    value = new HrComponentValuePair(){Value = string.Empty};
                }

                // ValueIndex starts at 0 and is raised only when adding to an existing multivalue
                // group; ParentId ties the attribute value to the operation component.
                var userValue = new HrComponentUserValue()
                {
                    StartDate = startDate,
                    EndDate = endDate,
                    Value = value.Value ?? "",
                    ParentId = component!.Id,
                    Guid = guid,
                    ValueIndex = 0,
                    ErpStatus = erpImportModule ? ErpSynchronizationStatus.NeedToBePostedToErp : ErpSynchronizationStatus.NothingToSend,
                    OperationType = operationType
                };
                
                // The lookup uses model.UserId, which matches applicationUser because the user was
                // loaded by that id.
                var userAttribute = applicationUser.HrComponentContactUsers.FirstOrDefault(hr =>
                    hr.HrComponentModelId == att.AttributeId && hr.ApplicationUserId == model.UserId);
                
                // Dictionary-typed attributes store a reference to a shared dictionary entry
                // instead of text, and Value is cleared afterwards so only the reference remains.
                if (att.Attribute.ValueType == ComponentValueType.Slownik)
                {
                    if (att.Attribute.HrComponentDictionary == null)
                    {
                        // A brand-new dictionary changes the module configuration, so the cache
                        // and clients are reloaded after saving.
                        reloadModule = true;
                        att.Attribute.HrComponentDictionary = new HrComponentDictionary(att.Attribute.Name);
                    }
                    
                    // Entries are matched by exact text; a new text adds an entry that later
                    // requests will reuse.
                    var appDictionaryValue = 
                        att.Attribute.HrComponentDictionary.Values.FirstOrDefault(a => a.Value == value.Value);
                    
                    // there is not data in dictionary
                    if (appDictionaryValue == null)
                    {
                        var newDictValue = new HrComponentDictionaryValue()
                        {
                            Value = value.Value
                        };
                        att.Attribute.HrComponentDictionary.Values.Add(newDictValue);
                        userValue.HrComponentDictionaryValue = newDictValue;
                    }
                    else
                    {
                        userValue.HrComponentDictionaryValue = appDictionaryValue;
                    }
                    
                    userValue.Value = null;
                }
                
                // An existing user record gets the new value appended, after its open values are
                // closed so periods do not overlap.
                if (userAttribute!=null)
                {
                    // if is operational set end date always
                    if (!component.Multivalue)
                    {
                        // The test is on the component, not the attribute: this single-value
                        // branch closes every open saved value of the attribute.
                        if (!startDate.HasValue)
                        {
                            // Id > 0 limits closing to values already saved, leaving values added
                            // earlier in this request untouched.
                            var toClose = userAttribute.Values.Where(u => u.EndDate == null).Where(v=>v.Id>0).ToList();
                            // set to close values end date to today
                            if (toClose.Count > 0)
                            {
                                foreach (var item in toClose)
                                {
                                    // Closed values end yesterday and the new one starts today, so
                                    // there is no gap. With today as day 10, old values end on day
                                    // 9 and the new value starts on day 10. When there are no open
                                    // saved values, the new start stays null.
                                    item.EndDate = DateTime.Today.AddDays(-1);
                                }
                                // update new value start date to begin today
                                userValue.StartDate = DateTime.Today;
                            }
                        }
                        else
                        {
                            // With an explicit start, only open values that began on or before it
                            // are closed, ending the day before. For example, a start on the 10th
                            // closes a value that began on the 1st, with an end on the 9th, while
                            // a value starting on the 12th stays open.
                            foreach (var item in userAttribute.Values
                                         .Where(u => u.EndDate == null)
                                         .Where(v => v.Id > 0)
                                         .Where(v => v.StartDate <= startDate))
                            {
                                item.EndDate = startDate.Value.AddDays(-1);
                            }
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(model.Guid))
                    {
                        // The Guid constructor throws on a malformed client Guid, which ends the
                        // request before anything is saved.
                        var indexGuid = new Guid(model.Guid);
                        if (!startDate.HasValue)
                        {
                            // In a multivalue component only rows of the edited group are closed;
                            // other groups stay open.
                            var toClose = userAttribute.Values
                                .Where(v => v.Guid == indexGuid)
                                .Where(u => u.EndDate == null)
                                .Where(v => v.Id > 0).ToList();
                            if (toClose.Count > 0)
                            {
                                foreach (var item in toClose)
                                {
                                    item.EndDate = DateTime.Today.AddDays(-1);
                                }
                                userValue.StartDate = DateTime.Today;
                            }
                        }
                        else
                        {
                            foreach (var item in userAttribute.Values
                                         .Where(v => v.Guid == indexGuid)
                                         .Where(u => u.EndDate == null)
                                         .Where(v => v.Id > 0)
                                         .Where(v=>v.StartDate <= startDate.Value))
                            {
                                item.EndDate = startDate.Value.AddDays(-1);
                            }
                        }

                        // The new row takes the next index within its group. Rows with indexes 0
                        // and 2 give 3, rows with a null Value (dictionary rows) are ignored, and
                        // an empty set gives 1.
                        var maxIndex = userAttribute.Values
                            .Where(v => v.Guid == indexGuid && v.Value != null)
                            .Select(v => v.ValueIndex).DefaultIfEmpty(0).Max();
                        userValue.Guid = indexGuid;
                        userValue.ValueIndex = maxIndex + 1;
                    }
                    userAttribute.Values.Add(userValue);
                }
                else
                {
                    // This is the first value for the attribute, so a new user record holding just
                    // this value is created and there are no periods to close.
                    applicationUser.HrComponentContactUsers.Add(new HrComponentUser()
                    {
                        ApplicationUserId = model.UserId,
                        HrComponentModelId = att.AttributeId,
                        Values = new List<HrComponentUserValue>()
                        {
                            userValue
                        }
                    });
                }
            }
        }
        else if (component.Type == HrComponentType.Attribute)
        {
            // Attribute components take only the first pair of the request, whatever its key; with
            // no pair the value is an empty string.
            var value = model.Values.FirstOrDefault();
            var guid = Guid.NewGuid();
            var userValue = new HrComponentUserValue()
            {
                StartDate = startDate,
                EndDate = endDate,
                Value = value?.Value ?? "",
                Guid = guid,
                ValueIndex = 0,
                ErpStatus = erpImportModule ? ErpSynchronizationStatus.NeedToBePostedToErp : ErpSynchronizationStatus.NothingToSend,
                OperationType = operationType
            };
                        
            // Same dictionary handling as in the operation branch; a missing pair becomes an empty
            // pair so its Value can be used for matching.
            if (component.ValueType == ComponentValueType.Slownik)
            {
                if (component.HrComponentDictionary == null)
                {
                    reloadModule = true;
                    component.HrComponentDictionary = new HrComponentDictionary(component.Name);
                }

                // set to change value below  -> insert or get non empty value from db
                value ??= new HrComponentValuePair();
                
                var appDictionaryValue = 
                    component.HrComponentDictionary.Values.FirstOrDefault(a => a.Value == value.Value);
                // there is not data in dictionary
                if (appDictionaryValue == null)
                {
                    var newDictValue = new HrComponentDictionaryValue()
                    {
                        Value = value.Value
                    };
                    component.HrComponentDictionary.Values.Add(newDictValue);
                    userValue.HrComponentDictionaryValue = newDictValue;
                }
                else
                {
                    userValue.HrComponentDictionaryValue = appDictionaryValue;
                }
                
                userValue.Value = null;
            }
            /*
             * Important: needed to get guid from cache to support access type policy
             */
            var hrComponentModelFromCache = _cacheManager.HrComponentCache.GetCache().First(m => m.Id == component.Id);
            // First() on the cache throws if the component is not cached. The cached model has the
            // same Id as component, so the user record is matched by that id.
            var attribute = applicationUser
                    .HrComponentContactUsers
                    .FirstOrDefault(a => a.HrComponentModelId == hrComponentModelFromCache.Id);

            if (attribute!=null)
            {
                // Unlike the operation branch, the type is recomputed from existing values: an
                // empty record counts as Create and any values as Update, overriding the
                // client-Guid rule.
                userValue.OperationType = attribute.Values.Count ==0 ? HrDataOperationType.Create:HrDataOperationType.Update;
                value ??= new HrComponentValuePair();
                // Period closing mirrors the operation branch: single-value components close all
                // open saved values, multivalue ones only the edited group.
                if (!component.Multivalue)
                {
                    if (!startDate.HasValue)
                    {
                        var toClose = attribute.Values
                            .Where(v => v.Id > 0).Where(v => v.EndDate == null).ToList();
                        if (toClose.Count > 0)
                        {
                            foreach (var item in toClose)
                            {
                                item.EndDate = DateTime.Today.AddDays(-1);
                            }

                            userValue.StartDate = DateTime.Today;
                        }
                    }
                    else
                    {
                        foreach (var item in attribute.Values
                                     .Where(v => v.Id > 0)
                                     .Where(v => v.EndDate == null)
                                     .Where(v=>v.StartDate <= startDate.Value))
                        {
                            item.EndDate = startDate.Value.AddDays(-1);
                        }
                    }
                }
                else if (!string.IsNullOrWhiteSpace(model.Guid))
                {
                    var indexGuid = new Guid(model.Guid);
                    if (!startDate.HasValue)
                    {
                        var toClose = attribute.Values
                            .Where(u => u.EndDate == null)
                            .Where(v => v.Id > 0)
                            .Where(v=>v.Guid == indexGuid)
                            .ToList();
                        if (toClose.Count > 0)
                        {
                            foreach (var item in toClose)
                            {
                                item.EndDate = DateTime.Today.AddDays(-1);
                            }

                            userValue.StartDate = DateTime.Today;
                        }
                    }
                    else
                    {
                        foreach (var item in attribute.Values
                                     .Where(u => u.EndDate == null)
                                     .Where(v => v.Id > 0)
                                     .Where(v=>v.Guid == indexGuid)
                                     .Where(v=>v.StartDate <= startDate.Value))
                        {
                            item.EndDate = startDate.Value.AddDays(-1);
                        }
                    }

                    // Same next-index rule as in the operation branch, limited to non-null values
                    // of the group.
                    var maxIndex = attribute.Values
                        .Where(v => v.Guid == indexGuid).Where(v=>v.Value!=null)
                        .Select(v => v.ValueIndex).DefaultIfEmpty(0).Max();
                    userValue.Guid = indexGuid;
                    userValue.ValueIndex = maxIndex + 1;
                }
                
                attribute.Values.Add(userValue);
            }
            else
            {
                // A new user record always starts with a Create value.
                userValue.OperationType = HrDataOperationType.Create;
                applicationUser.HrComponentContactUsers.Add(new HrComponentUser()
                {
                    ApplicationUserId = model.UserId,
                    HrComponentModelId = component.Id,
                    Values = new List<HrComponentUserValue>()
                    {
                        userValue
                    }
                });
            }
        }
        else
        {
            // Component types other than Operation and Attribute stop the request before any
            // change is saved.
            throw new NotImplementedException("HrComponentType == attribute");
        }
        
        // All changes to the user, its values and any new dictionary or entry are saved in this
        // one call; nothing is persisted before this point.
        await _unitOfWork.CompleteAsync();
        
        /*
         * Update cache and hub for all customers
         */
        applicationUser = await _applicationUserRepository.FindByIdAsync(model.UserId, true);
        // The cache receives the user as reloaded after saving, not the in-memory instance edited
        // above.
        _cache.UpdateOrCreateUser(applicationUser);
        // Clients of the company receive the updated user, then a history notice for the component
        // and user.
        await _hub.UserUpdate(applicationUser, companyId, await _companyRepository.LoadInfoStructureAndContacModule(companyId));
        await _hub.HrHistoryUpdated(model.HrComponentId, model.UserId, companyId);
        
        // Only a newly created dictionary triggers this; new entries in an existing dictionary do
        // not reload the module.
        if (reloadModule)
        {
            var structureAndContacModule =
                await _companyRepository.GetInfoStructureAndContacModule(companyId);            
            _cache.FillStructureAndContactModule(companyId, structureAndContacModule);
            await _hub.ReloadContactModuleConfig(companyId);
        }
        return NoContent();
    }
    
    [HttpGet("photo/avatar/{userId}")]
    [Authorize]
    public async Task<IActionResult> LoadUserAvatar(string userId)
    {
        // Empty or blank ids get 403 before any query runs.
        if (string.IsNullOrWhiteSpace(userId))
        {
            return Forbid();
        }

        var lastUpdate =
            await Mediator.Send(new GetUserPhotoMetadataQuery(userId));
        // A failed metadata query passes its status code and errors straight through.
        if (lastUpdate.Failed)
            return StatusCode((int)lastUpdate.HttpStatusCode, lastUpdate.Errors);
        // The helper validates and sets cache headers from the last-update time. A non-null result
        // is returned as is, so the photo is loaded only when the helper returns null.
        var response = ValidateAndSetCacheHeaders(lastUpdate.Value.LastUpdate);
        if (response != null)
        {
            return response;
        }

        var avatar = await Mediator.Send(new GetUserPhotoQuery(userId));
        // A user without a photo gets the query's own status and errors, which can be a success
        // code.
        if (avatar.Failed || !avatar.Value.HasPhoto)
            return StatusCode((int)avatar.HttpStatusCode, avatar.Errors);
        
        // The photo is sent as a base64 string wrapped in a value response, not as raw image
        // bytes.
        return Ok(
            new ValueResponse<string>(Base64ImageConvert.ConvertToBase64String(avatar.Value.PhotoBytes)));
    }
}
