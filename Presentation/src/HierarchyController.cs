/*
 * Returns the ids of users in a user's hierarchy within the caller's company. It takes either a
 * given user (for administrators) or the caller, reads that user from the cache, and builds the
 * company user structure around them through the repository wrapper's User repository. GetUserIds
 * then flattens that structure into the list returned.
 */
using Application.Core;
using Application.Controllers;
using Application.Controllers.Resources;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Signalr;
using AutoMapper;
using Domain;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Identity;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    public class HierarchyController : CoreController
    {

        IRepositoryWrapper bur;

        public HierarchyController(IRepositoryWrapper repository)
        {
            bur = repository;
        }

        /// <summary>
        /// Administrators may query any user id; this is the only action here that takes a user id
        /// from the route.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpGet("{userId}")]
        public IActionResult GetHierarchizeIds(string userId)
        {
            var companyId = GuidCompanyId;
            // The user is taken from the cache, not the database, so the result follows whatever
            // the cache currently holds.
            var maintainer = bur.User.FindFromCache(userId);

            var structure = bur.User
                .BuildUserStructure(companyId, maintainer, false, false, false, false);

            // Same flags as the overload below, so both actions return the same shape of id list.
            var hierarchizeIds = structure.GetUserIds(true, true);

            return Ok(hierarchizeIds);
        }

        [Authorize]
        [HttpGet]
        public IActionResult GetHierarchizeIds()
        {
            var companyId = GuidCompanyId;
            var maintainer = bur.User.FindFromCache(UserId);

            var structure = bur.User
                .BuildUserStructure(companyId, maintainer, false, false, false, false);

            var hierarchizeIds = structure.GetUserIds(true, true);

            return Ok(hierarchizeIds);
        }
    }
}
