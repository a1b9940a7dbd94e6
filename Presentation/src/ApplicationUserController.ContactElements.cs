/*
 * Serves user-facing endpoints for avatars, contact details, bonus-workflow employee lists,
 * visible users and groups, a presence dialog and a news inbox. Most reads come from in-memory
 * caches (users, groups, applications, work time) or from Mediator queries, while photo uploads
 * write through the EF context and unit of work, then refresh the user cache and push the new
 * image through the hub. What a caller may see is worked out per request from claim values
 * (company id and user id), role-based permission checks and the set of user ids in the caller's
 * built user structure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Domain.Enums;
using Domain.Helpers;
using Application.Controllers.ViewModels;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployees;
using Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployeesGroupedByDepartment;
using Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoAndDisplayName;
using Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoMetadata;
using Application.CaApplication.HrComponent.Queries.HrComponentNotification;
using Application.CaApplication.HrComponentValues.Queries;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Group;
using Application.Core.Services;
using Application.DomainExtensions;
using Application.Signalr;
using DevExtreme.AspNet.Data;
using Domain;
using Domain.Broker;
using Domain.ApplicationModel;
using Domain.Common;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Presentation.Controllers
{
    [Authorize]
    public partial class ApplicationUserController : CoreController
    {

        [HttpGet("photo/{userId}")]
        [Authorize]
        public async Task<IActionResult> GetUserAvatar(string userId)
        {
            // A blank id is answered with 403 rather than 400, like the other guard clauses in
            // these endpoints.
            if (string.IsNullOrWhiteSpace(userId))
            {
                return Forbid();
            }
            // Only the photo metadata is loaded first, so the last-update time can be checked
            // before any image bytes are read.
            var resultMeta = await Mediator.Send(new GetUserPhotoMetadataQuery(userId));
            if (resultMeta.Failed)
            {
                return StatusCode((int)resultMeta.HttpStatusCode, resultMeta.Errors);
            }
            // A non-null result from the header check ends the request here, so the photo bytes
            // are queried only when it returns null.
            var validateSetCache = ValidateAndSetCacheHeaders(resultMeta.Value.LastUpdate);
            if (validateSetCache != null)
            {
                return validateSetCache;
            }

            var result = await Mediator.Send(new GetUserPhotoQuery(userId));
            // A query that succeeds but reports no photo also returns here, so the response uses
            // whatever status code and errors that result carries.
            if (result.Failed || !result.Value.HasPhoto)
            {
                return StatusCode((int)result.HttpStatusCode, result.Errors);
            }

            // The detected format string becomes the MIME subtype; a detected value of png gives
            // the content type image/png.
            string contentType = Base64ImageConvert.DetectImageFormat(result.Value.PhotoBytes);

            // The framework's file result writes the stream to the response and disposes it
            // afterwards.
            return File(new MemoryStream(result.Value.PhotoBytes), "image/" + contentType);
        }

        [HttpPost("photo")]
        [Authorize(Policy = AuthRoles.CanAdministrationUserDetailEdit)]
        public async Task<IActionResult> UploadUserPhoto([FromBody] UserPhotoViewModel model)
        {
            // Both a missing user id and a missing cropped image give 403 before anything is
            // loaded.
            if (string.IsNullOrWhiteSpace(model.UserId))
            {
                return Forbid();
            }
            if (string.IsNullOrWhiteSpace(model.CroppedPhoto))
            {
                return Forbid();
            }

            var user = await _applicationUserRepository.FindByIdAsync(model.UserId, true);
            var userPhoto = await _context.UserPhotos.FirstOrDefaultAsync(c => c.ApplicationUserId == model.UserId);
            // Only the decoded bytes from the parsed tuple are stored; the original base64 string
            // is what later goes to the hub.
            var bytes = Base64ImageConvert.ParseBase64Image(model.CroppedPhoto).bytes;
            if (userPhoto == null)
            {
                // The new photo is linked through both the navigation property and the foreign key
                // and is attached as user.Photo, so saving the unit of work persists it with the
                // user.
                var photo = new UserPhoto
                {
                    ApplicationUser = user,
                    ApplicationUserId = model.UserId,
                    Bytes = bytes,
                    LastUpdate = DateTime.Now,
                    LastUpdateUserId = this.GetUserIdFromClaims(),
                };
                user.Photo = photo;
                user.HasPhoto = true;
            }
            else
            {
                // An existing photo row is updated in place, and HasPhoto is set in both branches
                // so the flag matches the stored row.
                userPhoto.LastUpdate = DateTime.Now;
                userPhoto.LastUpdateUserId = GetUserIdFromClaims();
                userPhoto.Bytes = bytes;
                user.HasPhoto = true;
            }
            // Changes are saved before the cache and hub are touched, so both reflect what is
            // persisted.
            await _unitOfWork.CompleteAsync();
            // Writing the updated user into the cache lets cache-based reads, such as the
            // structure lookups below, see HasPhoto straight away.
            _cache.UpdateOrCreateUser(user);
            // Connected clients receive the base64 string as uploaded, not the decoded bytes.
            await _hub.UpdateUserPhoto(model.UserId, model.CroppedPhoto);

            return NoContent();
        }

        [HttpGet("contact-elements")]
        [Authorize]
        public async Task<IActionResult> GetContactElements(CancellationToken cancellationToken)
        {
            try
            {
                // The query is scoped to the caller's company and user id, both taken from the
                // request context.
                var result = await Mediator.Send(new GetContactElementsQuery(GuidCompanyId, UserId), cancellationToken);
                return Ok(result);
            }
            catch (Exception e)
            {
                // Only the exception message is logged; the bare throw rethrows with the original
                // stack so the framework still produces the error response.
                _logger.LogError(e.Message);
                throw;
            }
        }

        [HttpGet("bonus-workflow-employees")]
        [Authorize]
        public Task<IActionResult> GetBonusWorkflowEmployees(
            [FromQuery] string managerId,
            [FromQuery] int applicationId,
            [FromQuery] UnixTimestamp? startDate,
            CancellationToken cancellationToken)
        {
            // The query task is passed unawaited and FromResultAsync turns its result into the
            // HTTP response.
            return FromResultAsync(
                Mediator.Send(new GetBonusWorkflowEmployeesQuery(managerId, applicationId, startDate, GuidCompanyId), cancellationToken));
        }

        [HttpGet("bonus-workflow-employees/grouped")]
        [Authorize]
        public Task<IActionResult> GetBonusWorkflowEmployeesGroupedByDepartment(
            [FromQuery] string managerId,
            [FromQuery] int applicationId,
            [FromQuery] UnixTimestamp? startDate,
            [FromQuery] bool prune = true,
            CancellationToken cancellationToken = default)
        {
            // prune defaults to true when the query string leaves it out.
            return FromResultAsync(
                Mediator.Send(
                    new GetBonusWorkflowEmployeesGroupedByDepartmentQuery(managerId, applicationId, startDate, GuidCompanyId,
                        prune), cancellationToken));
        }

        
        /// <summary>
        /// This overload returns contact elements for one requested user, but only if that user
        /// falls inside what the caller may see.
        /// </summary>
        [HttpGet("contact-elements/{requestedUserId}")]
        [Authorize]
        public async Task<IActionResult> GetContactElements(string requestedUserId)
        {
            var companyId = this.GuidCompanyId;
            var stringCompanyId = this.CompanyId;
            var userId = UserId;

            // With no cached structure users for the company nothing can be filtered, so the
            // request ends with 400.
            var users = _cache.GetStructureUsers(companyId);
            if (users is null || users.Count == 0)
            {
                return BadRequest("Cache is empty");
            }
            
            var user = _repository.User.FindFromCache(userId);

            var userStructure = _repository.User.BuildUserStructure(companyId, user, false, true, false);
            var allGroups = _groupManager.Groups.Where(group => group.CompanyId == companyId).ToArray();

            // The ids from GetUserIds() filter the candidate list; the GetUserIds(true) set is
            // only handed to the contact mapper.
            var availableUserIds = userStructure.GetUserIds();
            var availableUserIdsLower = userStructure.GetUserIds(true);
            // Roles are restricted to the current company and reduced to id and shortcut before
            // mapping.
            var userRoles = user.ApplicationRoleApplicationUser.Where(c => c.ApplicationRole.CompanyId == companyId)
                .Select(c => new ApplicationRoleShort {Id = c.ApplicationRole.Id, Shortcut = c.ApplicationRole.Shortcut}).ToList();
            
            bool canLoadAllUsers = CanLoadAllUsers(user, stringCompanyId, _cache);
            bool canLoadAllStructure = user.CanStructureAndContactAdminView(stringCompanyId, _cache);
            bool canLoadAllRoles = user.CanLoadAllRoles(stringCompanyId, _cache);
            
            // userIds stays a deferred query; FilterByGroups materializes it each time it runs.
            var userIds = canLoadAllUsers
                ? users.Select(x => x.Id)
                : users.Where(c => availableUserIds.Contains(c.Id)).Select(x => x.Id);
            

            var settings = await _companyRepository.LoadInfoStructureAndContacModule(stringCompanyId);

            // A cached user is selected only when their id appears as a member of some company
            // group that passes FilterByGroups, so users who belong to no group are never
            // selected.
            var selected = _cache.GetUsers().Where(c =>  FilterByGroups(allGroups, userIds, canLoadAllStructure).Contains(c.Id)).ToArray();
            // A requested user outside the selected set gets a bare 400.
            if (selected.Any(x => x.Id == requestedUserId))
            {
                var requestedUser = selected.First(x => x.Id == requestedUserId);
                var result = AdministrationUserContactResource.MapContactElements(user.Id, userRoles, requestedUser, settings, stringCompanyId, availableUserIdsLower, canLoadAllRoles, canLoadAllStructure, _cache, _cacheManager);
                // The colour query receives the mapped result and returns the version that is sent
                // back.
                result = await Mediator.Send(new GetColorForHrComponentDataQuery(requestedUser.Id, result, GuidCompanyId));
                return Ok(result);
            }

            return BadRequest();
        }

        /// <summary>
        /// Yields the member ids of each group: every member when canLoadAllStructure is set or the
        /// group is VisibleForAll, otherwise only members found in userIds. For example, group A
        /// visible for all with u1 and u2, plus group B with u3 and userIds {u3}, yields u1, u2,
        /// u3; a user in several groups is yielded more than once.
        /// </summary>
        private static IEnumerable<string> FilterByGroups(IList<GroupCacheModel> allGroups, IEnumerable<string> userIds, bool canLoadAllStructure)
        {
            // Materializing once keeps each Contains check from re-running the deferred query.
            var userIdsArray = userIds.ToArray();
            foreach (var group in allGroups)
            {
                foreach (var groupUser in group.Users)
                {
                    var uid = groupUser.UserId;
                    if (canLoadAllStructure || group.VisibleForAll || userIdsArray.Contains(uid))
                    {
                        yield return uid;
                    }
                }
            }
        }

        [HttpGet("list/{userId}")]
        [Authorize]
        public ActionResult GetAvailableUsersGroupsByUser(string userId)
        {
            // Listing another user's groups requires full structure view in the caller's company;
            // otherwise 403.
            if (!_repository.User.FindFromCache(UserId).CanStructureFullView(GuidCompanyId.ToString(), _cache))
            {
                return Forbid();
            }
            // A null result from the repository is treated as an empty cache.
            var result = _userRepository.GetAvailableUsersGroups(userId, true, false);
            if (result == null)
            {
                return BadRequest("Cache is empty");
            }
            return Ok(result);
        }

        [HttpGet("list")]
        [Authorize]
        public IActionResult GetAvailableUsersGroups()
        {
            // Both claims must be present; a missing one gives 401 before any lookup.
            var companyId = GetCompanyIdFromClaims();
            var userId = GetUserIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId) || string.IsNullOrWhiteSpace(userId))
            {
                return Unauthorized();
            }
            var result = _userRepository.GetAvailableUsersGroups(userId, false, false);
            if (result == null)
            {
                return BadRequest("Cache is empty");
            }
            return Ok(result);
        }

        [HttpGet("details/dialog/{userId}")]
        [Authorize]
        public IActionResult GetUserDetailsDialog(string userId)
        {
            var companyId = GuidCompanyId;
            var myUser = _cache.FindUser(UserId);
            var userStructure = _repository.User.BuildUserStructure(companyId, myUser, false, false, false);
            // Access is granted for structure and contact admin view or for the caller's own id;
            // otherwise the user must be in the caller's structure or the caller must be an admin.
            var userAccess = CanStructureAndContactAdminView() || myUser.Id == userId;
            if (!userAccess)
            {
                var usersAvailableId = userStructure.GetUserIds(true);
                userAccess = usersAvailableId.Contains(userId) || IsAdmin();
            }

            // Without access the remote work address is returned as null rather than refused.
            var remoteWorkAddress = userAccess ? _workTimeRepository.GetRemoteWorkAddressForToday(userId) : null;

            var resultList = new List<PresenceViewModel>();
            if (CanApplication())
            {
                // Start and end of the range are both today's date, so only applications
                // overlapping today are taken.
                var today = DateTime.Today;
                // Only definitions flagged WorkTimeConflict count here, and their names are kept
                // to label the entries.
                var definitions = _applicationCache
                    .GetCache()
                    .GetByCompanyId(companyId)
                    .Where(c => c.WorkTimeConflict)
                    .Select(c => new { c.Id, c.Name })
                    .ToArray();


                // The pipeline keeps the user's own applications for today, limits them to the
                // chosen definitions, applies the removed-from-ERP permission and drops ones not
                // accepted.
                _userApplicationCache.GetCache()
                    .GetBetweenDates(today, today)
                    .Where(c => c.OwnerId == userId)
                    .GetByDefinitions(definitions.Select(c => c.Id).ToArray())
                    .ApplyRemovedFromErpPermissions(CanApplicationRemovedFromErp())
                    .RemoveNotAccepted().ToList()
                    .Select(a => new
                    {
                        a.Id,
                        a.EndDate,
                        a.ApplicationId,
                        a.RemoteWorkAddress,
                        StartTime = a.GetStartTime(),
                        EndTime = a.GetEndTime()
                    })
                    .ToList()
                    .ForEach(application =>
                    {
                        // First finds a match because the applications were already restricted to
                        // these definition ids.
                        var applicationDefinitionName = definitions.First(c => c.Id == application.ApplicationId).Name;
                        // Without access the definition name is replaced by a fixed generic label,
                        // so the viewer sees an absence without its type.
                        resultList.Add(new PresenceViewModel()
                        {
                            Name = userAccess ? applicationDefinitionName : "Nieobecność",
                            EndDate = application.EndDate.ToUnixTimestamp(),
                            TimeEnd = application.EndTime.ToShortTime(),
                            TimeStart = application.StartTime.ToShortTime(),
                            Id = application.Id,
                            Type = PresenceViewModelType.Application
                        });
                    });
            }


            if (CanCalendarWorkTime())
            {
                // Work time uses the current date and time, while the application branch uses the
                // date alone.
                var today = DateTime.Now;
                var workTimes = _workTimeCache.GetCache().GetForOneDay(companyId, today, userId)
                    .Select(c => new { c.Id, c.TimeType, c.Date, c.Entrance, c.Exit }).ToArray();

                foreach (var t in workTimes)
                {
                    resultList.Add(new PresenceViewModel
                    {
                        Id = t.Id,
                        Name = WorkTime.GetTypeName(t.TimeType),
                        Type = PresenceViewModelType.WorkTime,
                        EndDate = t.Date.Date.ToUnixTimestamp(),
                        TimeStart = t.Entrance.ToShortTime(),
                        TimeEnd = t.Exit.ToShortTime()
                    });
                }
            }

            // Presence entries from both sources are returned together with the address and the
            // access flag, so the client can tell which details were withheld.
            return Ok(new { resultList, remoteWorkAddress, userAccess });
        }

        [HttpGet("administrationUser/{id}")]
        [Authorize(Policy = AuthRoles.CanAdministration)]
        public IActionResult GetAdministrationUser(string id)
        {
            // The user is looked up only in the cache, so a user missing from it gives 404.
            var user = _cache.FindUser(id);
            if (user is null)
            {
                return NotFound();
            }
            var resources = AdministrationUserWithRolesResource.Map(user, _mapper, CompanyId, true);
            return Ok(resources);
        }

        [HttpGet("inbox")]
        [Authorize]
        public async Task<IActionResult> GetInbox()
        {
            // One captured timestamp is used for both publish bounds, so the window check is
            // consistent for every row.
            DateTime dateTimeNow = DateTime.Now;

            // Keeps the caller's messages for the current company that are published now (both
            // bounds inclusive) and have been read at least once, newest-read first; AsNoTracking
            // fits because the rows are only projected.
            var messages = await _context.BrokerUserInbox
                .AsNoTracking()
                .Where(x => x.UserId == UserId
                            && x.Client.CompanyId == GuidCompanyId
                            && x.BrokerNews.PublishDate <= dateTimeNow
                            && x.BrokerNews.EndPublishDate >= dateTimeNow
                            && x.LastRead != null)
                .OrderByDescending(x => x.LastRead)
                .ProjectToInboxMessageView()
                .ToListAsync();

            // The scheme depends on the _isInternalTest setting.
            var protocol = _isInternalTest ? "http" : "https";
            // A fixed fallback host is used when no broker host is configured.
            var host = !string.IsNullOrWhiteSpace(_brokerHost) ? _brokerHost : "broker-host.example";
            foreach (var message in messages)
            {
                // Each message links to its news page on the broker host; a message with Id 42
                // gets a URL whose path ends in /news/42.
                message.Url = $"{protocol}://{host}/news/{message.Id}";
            }

            return Ok(messages);
        }
    }
}
