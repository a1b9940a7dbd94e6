/*
 * Serves one user's HR component history to a requester and lets permitted users edit single
 * values and notes, plus a vacation update forwarded to a command handler. Both read actions
 * follow one flow: resolve the requester's roles for the claimed company, load the cached
 * component definition, build the set of users in the requester's structure, then return either
 * the component's own values or, for a child component, one entry per attribute. Values are hidden
 * when the target user is outside that structure, is someone else and the requester has no admin
 * or structure-wide view. The write actions check CanEditHrComponentValuesOf before touching any
 * data.
 */
using System.Security.Claims;
using Application;
using Application.Abstractions;
using Application.CaApplication.ApplicationUsers.Commands.UpdateUserVacationProcess;
using Application.Controllers.Resources;
using Application.Core.Helpers;
using Application.Core.Services;
using Application.Core.Solid.HrComponent;
using AutoMapper;
using ePracownik_crypto;
using MailKit.Net.Smtp;
using MailKit.Security;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using MimeKit;
using Domain;
using Domain.Hr;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.AspNetCore.SignalR;
using Domain.Common;
using Google.Apis.Auth;
using Domain.ApplicationModel;
using Microsoft.Extensions.DependencyInjection;
using Application.Core.Jobs;
using Hangfire;

namespace Presentation.Controllers
{
    [Authorize]
    public partial class ApplicationUserController : CoreController
    {
        [HttpGet("GetHistoryUserComponentValue/{userId}/{componentId}/{parentId}")]
        public async Task<IActionResult> GetHistoryUserComponentValue(string userId, int componentId, int parentId)
        {
            // The company from the base controller scopes every role query and the structure
            // lookup below, so all visibility decisions are per company.
            var companyIdGuid = GuidCompanyId;
            var isAdmin = IsAdmin();

            // The target user is loaded with its HR component records, which are filtered in
            // memory below rather than queried per component.
            var applicationUser = await _applicationUserRepository.FindByIdAsync(userId, true);
            var requestByUser = _cache.Find(UserId)!;
            var requestUserRoles = requestByUser.GetUserRoles(companyIdGuid).ToList();

            // An admin is treated as holding every role of the company, active or not, so any
            // role-based permission on the component is satisfied.
            if (isAdmin)
            {
                requestUserRoles = await _context.ApplicationRoles
                  .Where(c => c.CompanyId == companyIdGuid)
                  .Select(c => new ApplicationRoleShort()
                  {
                      Id = c.Id,
                      Shortcut = c.Shortcut,
                  })
                  .ToListAsync();
            }
            else
            {
                // A non-admin looking at another user loses the "pracownik" role for this request,
                // so permissions granted only through that role count for one's own data and not
                // for others'.
                if (requestByUser.Id != applicationUser.Id)
                {
                    requestUserRoles = requestUserRoles.Where(c => c.Shortcut != "pracownik").ToList();
                }
            }

            // First throws when componentId is not in the cache, so an unknown id ends in an
            // exception rather than a 404.
            var component = _cacheManager.HrComponentCache.GetCache().First(c => c.Id == componentId);
            // ids holds the users in the requester's structure; the requester is added so their
            // own values always pass the structure test below.
            var ids = _repository.User.BuildUserStructure(companyIdGuid, requestByUser, false, false, false, false).GetUserIds(true, true);
            ids.Add(requestByUser.Id);

            // A parentId of zero or below means top-level values, whose ValueParentId is null. For
            // example parentId 0 matches records with ValueParentId null, and parentId 5 matches
            // records with ValueParentId 5.
            int? valueParentId = null;

            if (parentId > 0)
            {
                valueParentId = parentId;
            }

            var canDisplayAll = CanStructureAndContactAdminView();

            // A plain component is answered from its own record; a child component falls through
            // to the attribute branch further down.
            if (component.Type != HrComponentType.ChildComponent)
            {
                // The role check runs before any value is read, so a requester without rights gets
                // 403 even when the record is empty.
                if (!requestUserRoles.HasPermissionsToTheAttributeValue(component))
                {
                    return Forbid();
                }

                var canShowValues = component.SkipRoles || component.GetRoles(ApplicationRoleHrComponentModelSource.ALL).Any(c => requestUserRoles.Select(c => c.Id).Contains(c.ApplicationRoleId));

                var valuesInCurrentComponents = applicationUser.HrComponentContactUsers.FirstOrDefault(c => c.HrComponentModelId == componentId && c.ValueParentId == valueParentId);
                var valuesSkip = false;

                // Values are hidden only when all six hold: a record exists, the component is not
                // SkipRoles, the target is outside the structure, the target is not the requester,
                // the requester is not admin and has no structure-wide view.
                if (valuesInCurrentComponents != null
                    && !component.SkipRoles
                    && !ids.Contains(applicationUser.Id)
                    && applicationUser.Id != requestByUser.Id
                    && !isAdmin
                    && !canDisplayAll)
                {
                    valuesSkip = true;
                }

                // A missing record and a hidden one give the same answer: one entry with the
                // component's formatting metadata and no Values.
                if (valuesInCurrentComponents == null || valuesSkip)
                {
                    var valuesEmpty = new List<HistoryHrComponentValue>();
                    valuesEmpty.Add(new HistoryHrComponentValue()
                    {
                        Id = component.Id,
                        Name = component.Name,
                        Currency = component.Currency,
                        Procent = component.Procent,
                        PresentHoursAndMinutes = component.PresentHoursAndMinutes,
                        DecimalPipe = component.DecimalPipe,
                        DecimalSeparatorSpace = component.DecimalSeparatorSpace,
                        ValueType = component.ValueType,
                        ElementId = component.ElementId,
                        HrComponentDictionaryId = component.HrComponentDictionaryId,
                    }); ;

                    return Ok(valuesEmpty);
                }

                // Only values under the same parent are returned, oldest StartDate first, mapped
                // to resources.
                var values = new HistoryHrComponentValue()
                {
                    Id = component.Id,
                    Name = component.Name,
                    Currency = component.Currency,
                    Procent = component.Procent,
                    PresentHoursAndMinutes = component.PresentHoursAndMinutes,
                    DecimalPipe = component.DecimalPipe,
                    DecimalSeparatorSpace = component.DecimalSeparatorSpace,
                    ValueType = component.ValueType,
                    ElementId = component.ElementId,
                    HrComponentDictionaryId = component.HrComponentDictionaryId,
                    Values = _mapper.Map<List<HrComponentUserValue>, List<HrComponentUserValueResource>>(valuesInCurrentComponents.Values.Where(c => c.ParentId == valueParentId).OrderBy(c => c.StartDate).ToList()),
                };

                // The single entry is wrapped in a list so every branch of this action returns an
                // array.
                var valuesAsArray = new List<HistoryHrComponentValue>()
                {
                    values,
                };

                return Ok(valuesAsArray);
            }

            // Attributes bound to an element are left out; only free attributes, taken in Lp
            // order, are looked for among the user's records.
            var attributeIds = component.Attributes
                .Where(c => c.ElementId == null)
                .OrderBy(c => c.Lp)
                .Select(c => c.AttributeId)
                .ToList();


            // Output order follows the user's records, not Lp, since attributeIds only serves the
            // membership test. SkipRoles is read from the cache per record, and First throws if a
            // record points to a component the cache lacks.
            var hrComponentAllValues = applicationUser.HrComponentContactUsers
                .Where(c => attributeIds.Contains(c.HrComponentModelId) && c.ValueParentId == valueParentId)
                .Select(c => new
                {
                    ComponentId = c.HrComponentModelId,
                    ComponentName = c.HrComponentName,
                    CurrencyProcent = c.Currency,
                    Procent = c.Procent,
                    PresentHoursAndMinutes = c.PresentHoursAndMinutes,
                    DecimalPipe = c.DecimalPipe,
                    DecimalSeparatorSpace = c.DecimalSeparatorSpace,
                    ValueType = c.ValueType,
                    ElementId = c.HrComponentElementId,
                    DictionaryId = c.HrComponentDictionaryId,
                    Values = _mapper.Map<List<HrComponentUserValue>, List<HrComponentUserValueResource>>(c.Values.Where(c => c.ParentId == valueParentId).OrderBy(c => c.StartDate).ToList()),
                    SkipRoles = _cacheManager.HrComponentCache.GetCache().Where(cc => cc.Id == c.HrComponentModelId).First().SkipRoles,
                })
                .ToList();

            // With no records at all, the client still gets a placeholder per free attribute, in
            // Lp order, so it can render empty fields.
            if (hrComponentAllValues.Count == 0)
            {
                var valuesEmpty = new List<HistoryHrComponentValue>();

                foreach (var att in component.Attributes.OrderBy(c => c.Lp).Where(c => c.ElementId == null))
                {
                    var attributeComponent = _cacheManager.HrComponentCache.GetCache().Where(c => c.Id == att.AttributeId).First();
                    // A null ElementId compares as not below zero, so attributes with null or
                    // non-negative ElementId get a placeholder and only negative ones are skipped.
                    if (!(attributeComponent.ElementId < 0))
                    {
                        valuesEmpty.Add(new HistoryHrComponentValue()
                        {
                            Id = attributeComponent.Id,
                            Name = attributeComponent.Name,
                            Currency = attributeComponent.Currency,
                            Procent = attributeComponent.Procent,
                            PresentHoursAndMinutes = attributeComponent.PresentHoursAndMinutes,
                            DecimalPipe = attributeComponent.DecimalPipe,
                            DecimalSeparatorSpace = component.DecimalSeparatorSpace,
                            ValueType = attributeComponent.ValueType,
                            ElementId = attributeComponent.ElementId,
                            HrComponentDictionaryId = attributeComponent.HrComponentDictionaryId,
                        });
                    }
                }

                return Ok(valuesEmpty);
            }

            // The same six-part visibility rule as above, but SkipRoles is taken per attribute, so
            // some attributes can keep values while others are emptied.
            foreach (var item in hrComponentAllValues)
            {
                if (item.SkipRoles == false && !ids.Contains(applicationUser.Id) && applicationUser.Id != requestByUser.Id && !isAdmin && !canDisplayAll)
                {
                    // Values is a mutable list inside the read-only anonymous object, so Clear
                    // empties it in place before projection.
                    item.Values.Clear();
                }
            }

            // A null ValueType becomes the type's default value in the response.
            return Ok(hrComponentAllValues.Select(c => new HistoryHrComponentValue()
            {
                Id = c.ComponentId,
                Name = c.ComponentName,
                Currency = c.CurrencyProcent,
                Procent = c.Procent,
                PresentHoursAndMinutes = c.PresentHoursAndMinutes,
                DecimalPipe = c.DecimalPipe,
                DecimalSeparatorSpace = c.DecimalSeparatorSpace,
                ValueType = c.ValueType ?? default,
                ElementId = c.ElementId,
                HrComponentDictionaryId = c.DictionaryId,
                Values = c.Values
            }).ToList());
        }

        [HttpGet("GetHistoryUserValuesForComponent/{id}/{componentId}/{parentId}")]
        public async Task<IActionResult> GetHistoryUserValuesForComponent(string id, int componentId, int parentId)
        {
            // Unlike GetHistoryUserComponentValue, the user is loaded with a single argument.
            var applicationUser = await _applicationUserRepository.FindByIdAsync(id);
            var companyIdGuid = GuidCompanyId;
            var isAdmin = IsAdmin();
            var requestByUser = _cache.Find(UserId)!;
            var requestUserRoles = requestByUser.GetUserRoles(companyIdGuid).ToList();

            if (isAdmin)
            {
                requestUserRoles = await _context.ApplicationRoles
                  .Where(c => c.CompanyId == companyIdGuid)
                  .Select(c => new ApplicationRoleShort()
                  {
                      Id = c.Id,
                      Shortcut = c.Shortcut,
                  })
                  .ToListAsync();
            }
            else
            {
                if (requestByUser.Id != applicationUser.Id)
                {
                    // Same role trimming as in GetHistoryUserComponentValue, here using the
                    // ApplicationRoles.Pracownik constant instead of the literal.
                    requestUserRoles = requestUserRoles.Where(c => c.Shortcut != ApplicationRoles.Pracownik).ToList();
                }
            }

            // As above, First throws when componentId is not cached.
            var component = _cacheManager.HrComponentCache.GetCache().First(c => c.Id == componentId);
            var ids = _repository.User.BuildUserStructure(companyIdGuid, requestByUser, false, false, false, false).GetUserIds(true, true);
            ids.Add(requestByUser.Id);

            int? valueParentId = null;

            // Zero or negative parentId selects top-level values with a null ValueParentId.
            if (parentId > 0)
            {
                valueParentId = parentId;
            }

            var canDisplayAll = CanStructureAndContactAdminView();

            if (component.Type != HrComponentType.ChildComponent)
            {
                if (!requestUserRoles.HasPermissionsToTheAttributeValue(component))
                {
                    return Forbid();
                }

                var canShowValues = component.SkipRoles || component.GetRoles(ApplicationRoleHrComponentModelSource.ALL).Any(c => requestUserRoles.Select(c => c.Id).Contains(c.ApplicationRoleId));


                var valuesInCurrentComponents = applicationUser.HrComponentContactUsers.Where(c => c.HrComponentModelId == componentId && c.ValueParentId == valueParentId).FirstOrDefault();
                bool valuesSkip = false;

                // Values are hidden only when every condition holds, the same rule as in
                // GetHistoryUserComponentValue.
                if (valuesInCurrentComponents != null
                    && !component.SkipRoles
                    && !ids.Contains(applicationUser.Id)
                    && applicationUser.Id != requestByUser.Id
                    && !isAdmin
                    && !canDisplayAll)
                {
                    valuesSkip = true;
                }

                // Hidden and missing records both yield one metadata entry without Values.
                if (valuesInCurrentComponents == null || valuesSkip)
                {
                    var valuesEmpty = new List<HistoryHrComponentValue>();
                    valuesEmpty.Add(new HistoryHrComponentValue()
                    {
                        Id = component.Id,
                        Name = component.Name,
                        Currency = component.Currency,
                        Procent = component.Procent,
                        PresentHoursAndMinutes = component.PresentHoursAndMinutes,
                        DecimalPipe = component.DecimalPipe,
                        DecimalSeparatorSpace = component.DecimalSeparatorSpace,
                        ValueType = component.ValueType,
                        ElementId = component.ElementId,
                        HrComponentDictionaryId = component.HrComponentDictionaryId,
                    }); ;

                    return Ok(valuesEmpty);
                }

                var values = new HistoryHrComponentValue()
                {
                    Id = component.Id,
                    Name = component.Name,
                    Currency = component.Currency,
                    Procent = component.Procent,
                    PresentHoursAndMinutes = component.PresentHoursAndMinutes,
                    DecimalPipe = component.DecimalPipe,
                    DecimalSeparatorSpace = component.DecimalSeparatorSpace,
                    ValueType = component.ValueType,
                    ElementId = component.ElementId,
                    HrComponentDictionaryId = component.HrComponentDictionaryId,
                    Values = _mapper.Map<List<HrComponentUserValue>, List<HrComponentUserValueResource>>(valuesInCurrentComponents.Values.Where(c => c.ParentId == valueParentId).OrderBy(c => c.StartDate).ToList()),
                };

                var valuesAsArray = new List<HistoryHrComponentValue>()
                {
                    values,
                };

                return Ok(valuesAsArray);
            }

            // Same free-attribute ids in Lp order as in GetHistoryUserComponentValue, built with a
            // loop.
            var attributeIds = new List<int>();

            foreach (var item in component.Attributes.Where(c => c.ElementId == null).OrderBy(c => c.Lp))
            {
                attributeIds.Add(item.AttributeId);
            }

            // A null dictionary id becomes 0 here, where GetHistoryUserComponentValue passes it
            // through; each record also carries the cached component's ElementId as Attribute.
            var hrComponentAllValues = applicationUser.HrComponentContactUsers
                .Where(c => attributeIds.Contains(c.HrComponentModelId) && c.ValueParentId == valueParentId)
                .Select(c => new
                {
                    ComponentId = c.HrComponentModelId,
                    ComponentName = c.HrComponentName,
                    CurrencyProcent = c.Currency,
                    Procent = c.Procent,
                    PresentHoursAndMinutes = c.PresentHoursAndMinutes,
                    DecimalPipe = c.DecimalPipe,
                    DecimalSeparatorSpace = c.DecimalSeparatorSpace,
                    ValueType = c.ValueType,
                    ElementId = c.HrComponentElementId,
                    DictionaryId = c.HrComponentDictionaryId ?? 0,
                    Values = _mapper.Map<List<HrComponentUserValue>, List<HrComponentUserValueResource>>(c.Values.Where(c => c.ParentId == valueParentId).OrderBy(c => c.StartDate).ToList()),
                    SkipRoles = _cacheManager.HrComponentCache.GetCache().Where(cc => cc.Id == c.HrComponentModelId).First().SkipRoles,
                    Attribute = _cacheManager.HrComponentCache.GetCache().Where(cc => cc.Id == c.HrComponentModelId).First().ElementId,
                })
                .ToList();

            if (hrComponentAllValues.Count == 0)
            {
                var valuesEmpty = new List<HistoryHrComponentValue>();

                foreach (var att in component.Attributes.OrderBy(c => c.Lp).Where(c => c.ElementId == null))
                {
                    var attributeComponent = _cacheManager.HrComponentCache.GetCache().Where(c => c.Id == att.AttributeId).First();
                    // Here only attributes whose cached ElementId is null get a placeholder; any
                    // set ElementId, negative or not, is skipped.
                    if (attributeComponent.ElementId == null)
                    {
                        valuesEmpty.Add(new HistoryHrComponentValue()
                        {
                            Id = attributeComponent.Id,
                            Name = attributeComponent.Name,
                            Currency = attributeComponent.Currency,
                            Procent = attributeComponent.Procent,
                            PresentHoursAndMinutes = attributeComponent.PresentHoursAndMinutes,
                            DecimalPipe = attributeComponent.DecimalPipe,
                            DecimalSeparatorSpace = component.DecimalSeparatorSpace,
                            ValueType = attributeComponent.ValueType,
                            ElementId = attributeComponent.ElementId,
                            HrComponentDictionaryId = attributeComponent.HrComponentDictionaryId,
                        });
                    }
                }

                return Ok(valuesEmpty);
            }

            // Per-attribute clearing uses the same six-part rule, with each attribute's own
            // SkipRoles.
            foreach (var item in hrComponentAllValues)
            {
                if (item.SkipRoles == false && !ids.Contains(applicationUser.Id) && applicationUser.Id != requestByUser.Id && !isAdmin && !canDisplayAll)
                {
                    item.Values.Clear();
                }
            }

            return Ok(hrComponentAllValues.ToList().Select(c => new HistoryHrComponentValue()
            {
                Id = c.ComponentId,
                Name = c.ComponentName,
                Currency = c.CurrencyProcent,
                Procent = c.Procent,
                PresentHoursAndMinutes = c.PresentHoursAndMinutes,
                DecimalPipe = c.DecimalPipe,
                DecimalSeparatorSpace = c.DecimalSeparatorSpace,
                ValueType = c.ValueType ?? default,
                ElementId = c.ElementId,
                HrComponentDictionaryId = c.DictionaryId,
                Values = c.Values
            }).ToList());
        }

        /// <summary>
        /// The new value travels in the route of a GET request, so it must be a single URL segment.
        /// </summary>
        [HttpGet("SetHrComponentUserValue/{id}/{componentId}/{valueId}/{value}/{parentId}")]
        public async Task<IActionResult> SetHrComponentUserValue(string id, int componentId, int valueId, string value, int parentId)
        {
            // Permission is checked before the user is loaded, so a forbidden caller causes no
            // database read.
            if (!CanEditHrComponentValuesOf(id))
            {
                return Forbid();
            }

            var applicationUser = await _applicationUserRepository.FindByIdAsync(id);
            var requestByUser = _cache.Find(UserId)!;

            // parentId zero or below targets the top-level record, whose ValueParentId is null.
            int? valueParentId = null;

            if (parentId > 0)
            {
                valueParentId = parentId;
            }

            var myHrComponentUser = applicationUser.HrComponentContactUsers.Where(c => c.HrComponentModelId == componentId && c.ValueParentId == valueParentId).FirstOrDefault();

            // No record for this component and parent gives 409 with an error list rather than
            // 404.
            if (myHrComponentUser == null)
            {
                return Conflict(new
                {
                    Errors = new List<string>()
                    {
                        "Nie znaleziono takiej wartości",
                    }
                });
            }

            // First throws when valueId is not among the record's values, so that case does not
            // reach the Conflict response.
            var myValue = myHrComponentUser.Values.Where(c => c.Id == valueId).First();
            myValue.Value = value;

            // The change is saved through the unit of work after the user aggregate is marked as
            // updated.
            _applicationUserRepository.Update(applicationUser);

            await _unitOfWork.CompleteAsync();

            return Ok();
        }

        [HttpGet("SetHrComponentUserValueNote/{id}/{componentId}/{valueId}/{value}")]
        public async Task<IActionResult> SetHrComponentUserValueNote(string id, int componentId, int valueId, string value)
        {
            if (!CanEditHrComponentValuesOf(id))
            {
                return Forbid();
            }

            // The query filters by value id, owner and component together, so a valueId of another
            // user or component is not found; ValueParentId is not part of the filter.
            var myValue = await _context.HrComponentUserValue
              .Where(c => c.Id == valueId && c.HrComponentUser.ApplicationUserId == id && c.HrComponentUser.HrComponentModelId == componentId)
              .FirstOrDefaultAsync();

            if (myValue == null)
            {
                // Unlike SetHrComponentUserValue, a missing value gives 404 here.
                return NotFound();
            }

            myValue.Note = value;

            // The tracked entity is saved through the context directly, not through the unit of
            // work.
            await _context.SaveChangesAsync();

            return Ok();
        }

        // The rule of adding a value (hrComponent/contact/value): others' values, or one's own.
        private bool CanEditHrComponentValuesOf(string userId) =>
            CanAddValueToHrComponentOthers() || userId == UserId && CanAddValueToHrComponentOwn();

        /// <summary>
        /// Both attributes add routes to this action; year and userId reach the command as strings,
        /// together with the claimed company and requester id, and only the Updated part of the
        /// result is returned.
        /// </summary>
        [Route("VacationUpdate/{userId?}/{year?}")]
        [HttpGet("{year}/{userId}")]
        public async Task<IActionResult> VacationUpdate(string year, string userId)
        {
            var result = await Mediator.Send(new UpdateUserVacationProcess(year, userId, GuidCompanyId, UserId));

            return Ok(result.Updated);
        }
    }
}
