/*
 * Serves the api/Group endpoints for a company's user groups: listing through mediator queries,
 * creating, renaming or re-parenting, deleting, and toggling a user's worker link to a group. Each
 * mutating action first checks that the group belongs to the caller's company (GuidCompanyId),
 * then saves through the repository wrapper or unit of work. Only after saving does it log
 * success, refresh or drop the group's entry via IGroupManager, and push changes to connected
 * clients through IAppHubService. Manager toggling is handed entirely to IGroupManager with the
 * caller's id.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Repositories.Group;
using Application.Abstractions;
using Application.CaApplication.Groups.Queries.GetUserGroups;
using Application.Signalr;
using Microsoft.AspNetCore.Authorization;
using Domain;
using Domain.Helpers;
using MediatR;
using Application.Core.Helpers;
using Microsoft.AspNetCore.Authorization.Infrastructure;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Application.Core.Repositories;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    public class GroupController : CoreController
    {
        /// <summary>
        /// Several injected services (context, both caches, repositories, hub, mapper, logger) are
        /// shared across actions; only some actions use each.
        /// </summary>
        private readonly IAppDbContext _context;
        private readonly ICache _tempContainer;
        private readonly IGroupRepository _groupRepository;
        private readonly IAppHubService _hub;
        private readonly ICompanyRepository _companyRepository;
        private readonly IApplicationRoleRepository _roleRepository;
        private readonly IMapper _mapper;
        private readonly IApplicationUserRepository _applicationUserRepository;
        private readonly IRepositoryWrapper _repository;
        private readonly ICache _cache;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IGroupManager _groupManager;
        private readonly ISepLogger _sepLogger;

        public GroupController(
            IAppDbContext context,
            ICache tempContainer,
            IGroupRepository groupRepository,
            IAppHubService hub,
            ICompanyRepository companyRepository,
            IApplicationRoleRepository roleRepository,
            IMapper mapper,
            IApplicationUserRepository applicationUserRepository,
            IRepositoryWrapper repository,
            ICache cache,
            IUnitOfWork unitOfWork,
            IGroupManager groupManager,
            ISepLogger sepLogger
            )
        {
            _context = context;
            _tempContainer = tempContainer;
            _groupRepository = groupRepository;
            _hub = hub;
            _companyRepository = companyRepository;
            _roleRepository = roleRepository;
            _mapper = mapper;
            _applicationUserRepository = applicationUserRepository;
            _repository = repository;
            _cache = cache;
            _unitOfWork = unitOfWork;
            _groupManager = groupManager;
            _sepLogger = sepLogger;
        }

        /// <summary>
        /// The GET and POST "filtered" routes send the same query type to the same handler, one
        /// bound from the query string and one from the body.
        /// </summary>
        [HttpGet, Route("filtered")]
        [Authorize]
        public async Task<ICollection<UserGroupBrief>> GetGroups([FromQuery] GetUserGroupsQuery query)
        {
            return await Mediator.Send(query);
        }

        [HttpPost, Route("filtered")]
        [Authorize]
        public async Task<ICollection<UserGroupBrief>> GetGroupsPost([FromBody] GetUserGroupsQuery query)
        {
            return await Mediator.Send(query);
        }

        [HttpGet, Route("user/toggle/manager/{groupId}/{managerId}")]
        [Authorize(Policy = AuthRoles.CanAdministrationGroupEdit)]
        public async Task<GroupResource> ToggleUserGroupManager(int groupId, string managerId)
        {
            // All lookup, rules and persistence for the manager flag happen inside IGroupManager;
            // the caller's id is passed so it can act on the caller's behalf.
            return await _groupManager.ToggleUserGroupManager(groupId, managerId, UserId);
        }

        [HttpGet, Route("user/toggle/member/{groupId}/{memberId}")]
        [Authorize(Policy = AuthRoles.CanAdministrationGroupEdit)]
        public async Task<IActionResult> ToggleUserGroupMember(int groupId, string memberId)
        {
            // The group's Users collection is read below, so this lookup must return the group
            // with its user links.
            var groupFromDb = await _groupRepository.FindByIdAsync(groupId);
            if (groupFromDb == null)
                return NotFound();

            // Tenant check: a group from another company gives 403 rather than 404.
            if (groupFromDb.CompanyId != GuidCompanyId)
                return Forbid();

            var companyId = groupFromDb.CompanyId;
            var company = await _companyRepository.FindByIdAsync(companyId.ToString(), false);
            if (company == null)
                return Unauthorized();

            // An existing link row decides the branch: with no row the member is added as a
            // worker, and with a row its Worker flag is flipped.
            var groupUser = groupFromDb.Users.FirstOrDefault(c => c.ApplicationUserId == memberId);
            if (groupUser == null)
            {
                // The user is loaded with its role links and group links, because both are read
                // and changed below.
                var userFromDb = await _applicationUserRepository.FindByIdAsync(memberId, true);
                if (userFromDb == null)
                    return NotFound();

                // A user joining as worker must hold the "pracownik" role of this company; it is
                // attached when missing.
                if (!userFromDb.ApplicationRoleApplicationUser.Any(c => c.ApplicationRole.Shortcut == "pracownik" && c.ApplicationRole.CompanyId == company.Id))
                {
                    var userRole = await _roleRepository.FindByShortcutAsync("pracownik", company.Id);
                    userFromDb.ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser { ApplicationRole = userRole });
                }

                // A user may be a worker (Worker or WorkerErp) in only one group per company; any
                // such existing link refuses the add with code "0x00026".
                if (userFromDb.Groups.Any(c => (c.Worker || c.WorkerErp) && c.Group.CompanyId == companyId))
                    return BadRequest(new Response("0x00026", null));

                groupFromDb.Users.Add(new ApplicationUserGroup
                {
                    ApplicationUser = userFromDb,
                    Worker = true,
                });
            }
            else
            {
                // The flag is flipped on the tracked link, so the new value is what Commit saves.
                groupUser.Worker = !groupUser.Worker;

                if (groupUser.Worker)
                {
                    var userFromDb = await _applicationUserRepository.FindByIdAsync(memberId, true);
                    if (userFromDb == null)
                        return NotFound();

                    // Same one-worker-group-per-company rule, but the current group is excluded
                    // because its link is the one being turned on.
                    if (userFromDb.Groups.Any(c => (c.Worker || c.WorkerErp) && c.Group.CompanyId == companyId && c.Group.Id != groupFromDb.Id))
                        return BadRequest(new Response("0x00026", null));

                    if (!userFromDb.ApplicationRoleApplicationUser.Any(c => c.ApplicationRole.Shortcut == "pracownik" && c.ApplicationRole.CompanyId == company.Id))
                    {
                        var userRole = await _roleRepository.FindByShortcutAsync("pracownik", company.Id);
                        userFromDb.ApplicationRoleApplicationUser.Add(new ApplicationRoleApplicationUser { ApplicationRole = userRole });
                    }
                }

                // A link with no flags left is deleted rather than kept empty. For example, Worker
                // true with the three other flags false toggles to all false, so the row is
                // removed.
                if (!groupUser.Manager && !groupUser.ManagerErp && !groupUser.WorkerErp && !groupUser.Worker)
                    groupFromDb.Users.Remove(groupUser);
            }

            // Every branch that reaches here has changed the tracked group or user, and this
            // single Commit saves all of it.
            await _repository.Commit();
            // The audit entry is written only when a caller id is present.
            if (UserId != null)
                _sepLogger.Success(UserId, companyId, OperationType.Update, "NAVIGATION.ADMINISTRATION", "Group_updated", groupFromDb.Name);
            await _groupManager.ReloadCache(groupFromDb.Id);

            // The member is read again after saving so the temp cache and the hub push carry its
            // updated groups and roles.
            var userToCache = await _applicationUserRepository.FindByIdAsync(memberId, true);
            _tempContainer.UpdateOrCreateUser(userToCache);
            await _hub.UserUpdate(userToCache, companyId.ToString(), await _companyRepository.LoadInfoStructureAndContacModule(companyId.ToString()));
            // After the per-user push, every client of the company is also told to reload its
            // data.
            await _hub.ReloadAllData(companyId.ToString());
            return Ok(_mapper.Map<Group, GroupResource>(groupFromDb));
        }




        [HttpPost]
        [Authorize(Policy = AuthRoles.CanAdministrationGroupCreate)]
        public async Task<IActionResult> Create([FromBody] GroupResource groupResource)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState.GetMessage());

            // Company and user ids are read once from the caller's identity; the client-supplied
            // CompanyId is overwritten with the caller's.
            var companyId = CompanyId;
            var guidCompanyId = GuidCompanyId;
            var userId = UserId;
            groupResource.CompanyId = companyId;

            if (!ModelState.IsValid)
                return BadRequest(ModelState);

            if (string.IsNullOrWhiteSpace(groupResource.Name))
                return BadRequest("Name can't be en empty.");

            // Names must be unique within a company; the check runs as a database query against
            // the company's groups.
            if (await _context.Groups.AnyAsync(c => c.CompanyId == guidCompanyId && c.Name == groupResource.Name))
                return BadRequest("Name already exists");

            // A ForeignId of 0 is stored as null, so it means no foreign id rather than a real id
            // 0.
            if (groupResource.ForeignId == (ulong)0)
                groupResource.ForeignId = null;

            var group = _mapper.Map<GroupResource, Group>(groupResource);
            await _groupRepository.AddAsync(group);
            await _repository.Commit();

            _sepLogger.Success(userId, GuidCompanyId, OperationType.Create, "NAVIGATION.ADMINISTRATION", "Group_created", group.Name);
            // The group is fetched again after saving so the hub broadcast and the response are
            // mapped from the stored entity, including its generated Id.
            group = await _groupRepository.FindByIdAsync(group.Id);
            await _hub.TargetGroupCreate(_mapper.Map<Group, GroupResource>(group), companyId, userId);

            await _groupManager.ReloadCache(group.Id);
            return Ok(_mapper.Map<Group, GroupResource>(group));
        }

        // For contact controller
        [HttpPut,Route("contact/{id}")]
        [Authorize(Policy = AuthRoles.CanAdministrationContactEdit)]
        public async Task<IActionResult> UpdateFromContact(int id, [FromBody] GroupResource groupResource)
        {
            // Reuses Update unchanged. Calling an action method directly does not run its
            // Authorize attributes, so only the contact-edit policy guards this route.
            return await Update(id, groupResource);
        }

        // For configuration module
        [HttpPut, Route("{id}")]
        [Authorize(Policy = AuthRoles.CanAdministrationGroupEdit)]
        public async Task<IActionResult> Update(int id, [FromBody] GroupResource groupResource)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState.GetMessage());

            // A group that names itself as its own parent is refused; the body's Id and GroupId
            // are compared before anything is loaded.
            if (groupResource.Id == groupResource.GroupId)
                return BadRequest("Invalid parent group.");

            var groupFromDb = await _groupRepository.FindByIdAsync(id);
            if (groupFromDb == null)
                return NotFound();

            if (groupFromDb.CompanyId != GuidCompanyId)
                return Forbid();

            // CompanyId is forced to the caller's company before mapping, so an update cannot move
            // the group to another tenant.
            groupResource.CompanyId = CompanyId;
            // Maps onto the tracked entity in place, so Commit saves exactly the fields the
            // mapping copies.
            _mapper.Map(groupResource, groupFromDb);
            await _repository.Commit();

            _sepLogger.Success(UserId, GuidCompanyId, OperationType.Update, "NAVIGATION.ADMINISTRATION", "Group_updated", groupFromDb.Name);

            await _groupManager.ReloadCache(groupFromDb.Id);
            await _hub.ReloadAllData(CompanyId);
            return Ok();
        }

        [HttpDelete, Route("{id}")]
        [Authorize(Policy = AuthRoles.CanAdministrationGroupEdit)]
        public async Task<IActionResult> Remove(int id)
        {
            var companyId = CompanyId;
            // new Guid throws FormatException if the CompanyId string is not a valid GUID.
            var guidCompanyId = new Guid(companyId);

            var group = await _groupRepository.FindByIdAsync(id);
            if (group == null)
                return NotFound();

            if (group.CompanyId != guidCompanyId)
                return Forbid();

            // Only empty groups can be deleted; any user link, whether worker or manager, blocks
            // removal.
            if (group.Users.Count > 0)
                return BadRequest("Can't remove the group with users.");

            // Removal is also refused when AnyParentAsync reports true for this id; the reply
            // describes this as the group having child groups.
            if (await _groupRepository.AnyParentAsync(group.Id))
                return BadRequest("Can't remove the group with child's groups.");

            await _groupRepository.Remove(group);
            // This action saves through the unit of work, whereas the other actions use the
            // repository wrapper's Commit.
            await _unitOfWork.CompleteAsync();

            _sepLogger.Success(UserId, GuidCompanyId, OperationType.Delete, "NAVIGATION.ADMINISTRATION", "Group_deleted", group.Name);
            await _hub.GroupDelete(id, companyId);

            // After deletion the group's cache entry is removed rather than reloaded.
            await _groupManager.RemoveCache(id);
            return Ok();
        }

    }
}
