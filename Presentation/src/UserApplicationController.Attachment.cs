/*
 * Returns the stored bytes of one application attachment, looked up by its link id, after two
 * access checks. It loads the attachment with its definition, application settings and roles. It
 * then works out which users, roles and groups the caller can see, and which definitions are
 * visible to them. Next it looks in the cached applications for one holding this attachment. The
 * role-based check runs first, and then the caller must either hold delegation-admin view or have
 * found a visible application.
 */
using System.Security.Claims;
using Application;
using Application.Core.Helpers;
using Application.Core.Models.Dto;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Extensions;
using AutoMapper;
using AutoMapper.QueryableExtensions;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Data.ResponseModel;
using Domain;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using System.Net.Mail;
using System.Threading.Tasks;
using Application.Helpers;
using Application.Mapping.New;

namespace Presentation.Controllers
{
    public partial class UserApplicationController : CoreController
    {
        /// <summary>
        /// Pobiera załącznik z wniosku (attachmentId)
        /// </summary>
        /// <param name="id">Identyfikator załącznika</param>
        /// <returns>Plik</returns>
        [HttpGet("{id}/attachment")]
        public async Task<IActionResult> GetAttachment(int id)
        {
            // Both Include chains reload Attachment so that the Definition's Application and its
            // Roles are loaded together in one query.
            var attachment = await _context.UserApplicationAttachments
                .Include(c => c.Attachment).ThenInclude(c => c.Definition).ThenInclude(c => c.Application)
                .Include(c => c.Attachment).ThenInclude(c => c.Definition).ThenInclude(c => c.Roles)
                .FirstOrDefaultAsync(a => a.Id == id);

            // A missing link row and a link row without an attachment both give 404.
            if (attachment?.Attachment is null)
            {
                return NotFound();
            }

            var showAll = false;

            // Delegation-admin view skips the later rule that a visible application must be found,
            // but only when the definition uses delegations.
            if (attachment.Attachment.Definition is not null && attachment.Attachment.Definition.Application.UseDelegations && CanSettlementsDelegationAdminView())
            {
                showAll = true;
            }

            var applicationAdminView = CanApplicationAdminView();

            var guidCompanyId = GuidCompanyId;

            var user = _cache.FindUser(UserId);
            var basicStructure = _repository.User.BuildUserStructure(guidCompanyId, user, true, true, false, false);
            var userRoles = basicStructure.GetRoleIds();
            var userGroups = basicStructure.GetGroupIds();
            // Admin view widens the set to every user in the company structure; otherwise only
            // users from the caller's own built structure count.
            var userStructure = applicationAdminView ? _cache.GetStructureUsers(guidCompanyId).Select(c => c.Id).ToList() : basicStructure.GetUserIds();
            var acceptanceMode = CanApplicationAccept() || CanApplicationAcceptForce() || CanApplicationAcceptForceAdmin();
            var conflictErpIds = _repository.UserApplication.GetRequiredConflictErpIds(guidCompanyId);

            var definitions = _applicationCache.GetCache().GetByCompanyId(GuidCompanyId).ToList();
            // Without admin view, definitions are filtered by the caller's groups, roles and
            // conflict ERP ids.
            definitions = applicationAdminView ? definitions.ToList() : definitions.ValidateVisibility(userGroups, userRoles, conflictErpIds).ToList();

            // Applications are filtered by definition and by the caller's structure and acceptance
            // mode. The first one whose Attachments contain an entry with this id is kept, so
            // application stays null when none match.
            var application = _userApplicationCache.GetCache()
                .GetByDefinitions(definitions, user.Id).GetByStructure(definitions, user.Id, userStructure, basicStructure.UserRoles, acceptanceMode, false, false, null)
                .Select(a => new { Id = a.Id, OwnerId = a.OwnerId, Attachments = a.Attachments, ApplicationId = a.ApplicationId }).ToList().FirstOrDefault(c => c.Attachments.Any(d => d.Id == id));

            var attachmentRolesIds = attachment.Attachment.Definition?.Roles.Select(r => r.RoleId).ToList();
            
            // With no definition the role list is null. With no application, null ids reach both
            // HasAccess and HideAttachmentFromDeputy.
            if (!attachmentRolesIds.HasAccess(user.GetUserRoleIds(guidCompanyId).ToList(), UserId, application?.OwnerId, _userApplicationRepository.HideAttachmentFromDeputy(application?.Id, UserId)))
            {
                return Forbid();
            }

            if (showAll == false && application is null)
            {
                return Forbid();
            }

            // The whole file is served from memory with a generic binary content type and no file
            // name.
            var memory = new MemoryStream(attachment.Attachment.File);

            return File(memory, "application/octet-stream");
        }
    }
}
