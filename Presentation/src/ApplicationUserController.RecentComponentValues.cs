/*
 * Returns the recent values one chosen user holds for a single HR component, shaped as a list for
 * the client to render. The caller's roles come from the company user cache. Admins get every role
 * of the company, and anyone else loses the "pracownik" role when the record belongs to someone
 * else. A grouped component returns only its attribute descriptions and skips the role check. Any
 * other component is checked against the roles and returns either its stored values ordered by
 * start date or, when the user has none under the given parent, one metadata entry with no values.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using DevExtreme.AspNet.Data;
using Newtonsoft.Json;
using Persistence;
using Domain;
using AutoMapper;
using ePracownik_crypto;
using Microsoft.AspNetCore.RateLimiting;
using System.Security.Cryptography;
using static Domain.Consts;
using Microsoft.Extensions.Configuration;
using System.Net.Mail;
using MailKit.Net.Smtp;
using MailKit;
using MimeKit;
using Domain.ApplicationModel;
using System.Linq.Expressions;
using Hangfire.Server;
using static Hangfire.Storage.JobStorageFeatures;
using Application.Core.Exceptions;
using Microsoft.Extensions.Logging;
using Application.Core.Helpers;

namespace Presentation.Controllers
{
    [Authorize]
	public partial class ApplicationUserController : CoreController
	{
        [Authorize(Roles = $"{Consts.Role.Admin},{Consts.Role.UserHrComponentsAdmin},{Consts.Role.managerHR}")]
        [HttpGet("Component/Value/Recent/{componentId}")]
        public async Task<IActionResult> GetHrComponentContactUserValuesRecent(int componentId, [FromQuery] string userId, [FromQuery] int parentId = 0)
        {
            // The company id claim is parsed into a Guid; the Guid constructor throws a
            // FormatException if the claim is not a valid Guid string.
            var companyId = GetCompanyIdFromClaims();
            var companyIdGuid = new Guid(companyId);
            // The cached users of the company supply both the caller's record and the role links
            // checked below; a null cache result ends the request with 400.
            var tempUsers = _cache.GetUsersByCompany(companyIdGuid);

            if (tempUsers == null)
            {
                return BadRequest("Temp users is null");
            }
            var ownerId = GetUserIdFromClaims();
            // ownerId is the caller's id and user is the caller's cached record. The record being
            // read is the one loaded next by the userId query parameter.
            var user = tempUsers.FirstOrDefault(c => c.Id == ownerId);

            // The user whose values are returned comes from the repository, not the cache, so its
            // HrComponentContactUsers collection is what the value lookup further down searches.
            var owner = await _applicationUserRepository.FindByIdAsync(userId);

            // The target user is checked before the caller, so an unknown userId and a caller
            // missing from the cache both end in the same 404.
            if (owner == null)
                return NotFound();

            if (user == null)
            {
                return NotFound();
            }
            // rolesIds starts as the caller's roles in this company and is the only set used by
            // the permission check below.
            var rolesIds = user.GetUserRoles(companyIdGuid).ToList();
            // Admin status comes from any role link whose Shortcut is "admin", whichever company
            // that role belongs to.
            var isAdmin = user.ApplicationRoleApplicationUser.Any(c => c.ApplicationRole.Shortcut == "admin");

            if (isAdmin)
            {
                // An admin is treated as holding every role defined for the company, so any
                // component that names at least one of those roles passes the check.
                rolesIds = (await _context.ApplicationRoles
                    .Where(c => c.CompanyId == companyIdGuid)
                    .ToListAsync())
                    .Select(c => new ApplicationRoleShort() { Id = c.Id, Shortcut = c.Shortcut })
                    .ToList();
            }

            // When a non-admin views someone else's record, the "pracownik" role is dropped.
            // Components granted only through that role are then forbidden. For example, a caller
            // with only that role gets 403 for another user but not for themselves.
            if (!isAdmin && !ownerId.Equals(userId))
            {
                rolesIds = rolesIds.Where(c => c.Shortcut != "pracownik").ToList();
            }



            // First throws InvalidOperationException when componentId is not in the component
            // cache, so an unknown id does not produce a 404.
            var component = _cacheManager.HrComponentCache.GetCache().First(c => c.Id == componentId);
            // A parentId of 0 or below becomes null, so the lookup matches values stored with no
            // parent. Any positive parentId matches only values stored under that parent.
            int? valueParentId = null;
            if (parentId > 0)
            {
                valueParentId = parentId;
            }

            // A grouped component returns only the descriptions of its attributes in Lp order,
            // each with an empty listGroup. No values are read, and this return comes before the
            // role check.
            if (component.Type == HrComponentType.GroupedElement)
            {
                var listGroup = new List<object>();

                foreach (var att in component.Attributes.OrderBy(c => c.Lp))
                {

                    var attributeComponent = _cacheManager.HrComponentCache.GetCache().First(a => a.Id == att.AttributeId);
                    // Only attributes whose component has an ElementId of 0 or more are listed;
                    // negative ElementIds are left out of the group.
                    if (!(attributeComponent.ElementId < 0))
                    {

                        listGroup.Add(new
                        {
                            listGroup = new List<object>(),
                            Id = attributeComponent.Id,
                            attributeComponent.Name,
                            attributeComponent.ValueType,
                            attributeComponent.Currency,
                            attributeComponent.Procent,
                            attributeComponent.PresentHoursAndMinutes,
                            attributeComponent.DecimalPipe,
                            Type = attributeComponent.ElementId,
                            attributeComponent.HrComponentDictionaryId
                        });



                    }
                }
                return Ok(listGroup);
            }

            // Outside grouped components, the caller's effective roles must satisfy
            // ApplicationUserHelpers.HasPermissionsToTheAttributeValue, or the response is 403.
            if (!ApplicationUserHelpers.HasPermissionsToTheAttributeValue(rolesIds, component))
            {
                return Forbid();
            }

            var hrComponent = _cacheManager.HrComponentCache.GetCache().First(c => c.Id == componentId);

            var canShowValues = hrComponent.SkipRoles || hrComponent.GetRoles(ApplicationRoleHrComponentModelSource.HrComponent).Any(c => (rolesIds.Select(r => r.Id).Contains(c.ApplicationRoleId)));

            // Values are matched on both component and parent, so the same component can hold
            // separate value sets under different parents.
            var element = owner.HrComponentContactUsers.FirstOrDefault(c => c.HrComponentModel.Id == componentId && c.ValueParentId == valueParentId);

            // With no matching entry the client still gets one item carrying the component's
            // display settings and an empty listGroup, so it can show an empty field.
            if (element == null)
            {
                var empty = new List<object>();
                empty.Add(new
                {
                    listGroup = new List<object>(),
                    Id = componentId,
                    hrComponent.Name,
                    hrComponent.ValueType,
                    hrComponent.Currency,
                    hrComponent.Procent,
                    hrComponent.PresentHoursAndMinutes,
                    hrComponent.DecimalPipe,
                    Type = hrComponent.ElementId,
                    hrComponent.HrComponentDictionaryId
                });
                return Ok(empty);
            }

            // Values are sorted by StartDate before mapping, so the client receives them oldest
            // first alongside the component's display settings.
            var componentValues = new
            {
                values = _mapper.Map<IEnumerable<HrComponentUserValue>, IEnumerable<Application.Controllers.Resources.HrComponentUserValueResource>>(element.Values.
                            OrderBy(c => c.StartDate)),
                Id = hrComponent.Id,
                Name = hrComponent.Name,
                ValueType = hrComponent.ValueType,
                Currency = hrComponent.Currency,
                Procent = hrComponent.Procent,

                DecimalPipe = hrComponent.DecimalPipe,

                PresentHoursAndMinutes = hrComponent.PresentHoursAndMinutes,

                Type = hrComponent.ElementId,
                hrComponent.HrComponentDictionaryId
            };
            // The single result is wrapped in a list so this branch returns the same shape as the
            // other two.
            var valueList = new List<object>();
            valueList.Add(componentValues);

            return Ok(valueList);
        }
    }
}
