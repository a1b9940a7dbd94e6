/*
 * Lists the users a caller may pick as deputies for one application definition, and handles
 * anonymous confirmation links from emails. PeopleAccess starts from either all structure users or
 * the caller's own structure. When the definition's access is by groups or by hierarchy, it adds
 * members of the caller's worker groups, then drops the caller and users without a main profile.
 * Confirm rebuilds the token from the query string and resolves it either as a stored email token
 * or as a signed JWT. It then runs the accept stored procedure that matches the token type.
 */
using AutoMapper;
using Domain;
using Presentation.Controllers;
using Application;
using Application.Abstractions;
using Application.Core;
using Application.Core.Models.Dto;
using Application.Exceptions;
using Application.Services.ApplicationService;
using MediatR;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.RateLimiting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.JsonWebTokens;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Claims;

namespace Presentation.Controllers
{
    public partial class UserApplicationController : CoreController
    {
        [HttpGet("PeopleAccess")]
        public async Task<IActionResult> PeopleAccess(int applicationId)
        {
            // DeputiesGetUserListAccess comes from the cached definition; an unknown application
            // id, or a definition where it is null, gives BadRequest.
            var access = _applicationCache.GetCache()
                .FirstOrDefault(c => c.Id == applicationId)?.DeputiesGetUserListAccess;

            if (access == null)
                return BadRequest("Bad application id");

            var companyId = GuidCompanyId;
            var user = _cache.FindUser(UserId);
            List<string> availableIds;

            // Admin view rights widen the base list whatever the definition's access mode is;
            // group members added below are appended on top of it.
            if (CanApplicationAdminView() ||
                access == ApplicationDeputyAccess.AllUsers)
            {
                availableIds = _cache.GetStructureUsers(companyId, true)
                    .Select(c => c.Id).ToList();
            }
            else
            {
                var userStructure =
                    _repository.User.BuildUserStructure(companyId,
                        user);

                availableIds = userStructure.GetUserIds();
            }

            if (access == ApplicationDeputyAccess.BY_GROUPS ||
                access == ApplicationDeputyAccess.BY_HIERARCHY)
            {
                // Only groups where the caller is flagged Worker or WorkerErp count; other
                // memberships add no deputies.
                var userGroupsIds = user.Groups.Where(c =>
                        c.Worker ||
                        c.WorkerErp)
                    .Select(c => c.GroupId)
                    .ToList();

                // Each group comes back with its parent id and the ids of its members flagged
                // Worker or WorkerErp.
                var groupsWithParents = await _context.Groups.Where(c => c.CompanyId == companyId &&
                        userGroupsIds.Contains(c.Id))
                    .Select(c =>
                        new
                        {
                            c.ParentGroupId,
                            Users = c.Users
                                .Where(u => u.Worker || u.WorkerErp)
                                .Select(u => u.ApplicationUserId)
                                .ToList()
                        }
                    ).ToListAsync();

                if (access == ApplicationDeputyAccess.BY_HIERARCHY)
                {
                    // Hierarchy mode also adds sibling groups. For example, with the caller in
                    // group A under parent P, workers of every other group under P are added.
                    // Groups without a parent add no siblings.
                    var parents = groupsWithParents
                        .Where(c => c.ParentGroupId != null)
                        .Select(c => c.ParentGroupId.Value)
                        .ToList();

                    // When none of the caller's groups has a parent, the second query is not run.
                    if (parents.Count > 0)
                    {
                        (await _context.Groups.Where(c => c.CompanyId == companyId &&
                                                          !userGroupsIds.Contains(c.Id) &&
                                                          c.ParentGroupId != null &&
                                                          parents.Contains(c.ParentGroupId.Value))
                            .Select(c =>
                                new
                                {
                                    Users = c.Users
                                        .Where(u => u.Worker || u.WorkerErp)
                                        .Select(u => u.ApplicationUserId)
                                        .ToList()
                                }
                            )
                            .ToListAsync())
                            .ForEach(c => availableIds.AddRange(c.Users));
                    }
                }

                // Members of the caller's own groups are added in both group modes, so the list
                // may hold duplicates at this point.
                groupsWithParents.ForEach(c =>
                {
                    availableIds.AddRange(c.Users);
                });
            }

            // The caller is never offered as their own deputy, and users without a main profile
            // are left out; only id and display name are returned.
            var response = _cache.GetShortUsers(companyId, availableIds)
                .Where(c =>
                    {
                        if (c.Id == user.Id)
                            return false;

                        if (!c.Profiles.HasMainProfile)
                        {
                            return false;
                        }

                        return true;
                    }
                )
                .Select(c =>
                    new { c.Id, c.DisplayName }
                ).ToList();

            return Ok(response);
        }

        /// <summary>
        /// Holds the token fields bound from the query string of an email link.
        /// </summary>
        public record EmailTokenOptions(UserApplicationEmailTokenType Type, Guid ApplicationUserId, Guid CompanyId,
            int ApplicationLineId, NoteFieldOptions ValueBool, NoteFieldOptions ValueString);

        [HttpGet("Confirm")]
        [AllowAnonymous]
        public async Task<IActionResult> Confirm(EmailTokenOptions param, [FromServices] IOptionsMonitor<JwtBearerOptions> jwtOptions)
        {
            (UserApplicationEmailTokenType, Guid, Guid, int, NoteFieldOptions, NoteFieldOptions)? data = null;
            // A token object is built only when the query has a tk value and the parameters bound;
            // otherwise data stays null and the request ends in BadRequest.
            var token = base.Request.Query.TryGetValue("tk", out var tk) && param is not null
                ? new UserApplicationEmailToken
                {
                    ApplicationUserId = param.ApplicationUserId,
                    ApplicationLineId = param.ApplicationLineId,
                    ValueBool = param.ValueBool,
                    ValueString = param.ValueString,
                    Type = param.Type,
                    CompanyId = param.CompanyId,
                    Token = Guid.TryParse(tk.ToString(), out var tokenGuid) ? tokenGuid : Guid.Empty
                }
                : null;

            if (token is not null)
            {

                // When no stored email token matches, tk is tried as a JWT and validated with the
                // bearer scheme's token validation parameters.
                if (await Mediator.Send(new GetAnyUserApplicationEmailTokenQuery { Token = token }) is not
                    { } tokenResult)
                {
                    // Values containing a space are not tried as a JWT, so data stays null.
                    if (!tk.ToString().Contains(" "))
                        try
                        {
                            var validated = await new JsonWebTokenHandler().ValidateTokenAsync(tk.ToString(), jwtOptions.Get(JwtBearerDefaults.AuthenticationScheme).TokenValidationParameters);
                            // An invalid token rethrows its validation error. That error, or any
                            // claim that fails Guid.Parse or int.Parse, lands in the empty catch
                            // and leaves data null.
                            var jsonWebToken = validated.IsValid ? (JsonWebToken)validated.SecurityToken : throw validated.Exception;

                            // The claims "type", "user_app", "comp", "app", "bool" and "tk" supply
                            // the same six fields a stored token carries.
                            data = (jsonWebToken.GetPayloadValue<UserApplicationEmailTokenType>("type"),
                                    Guid.Parse(jsonWebToken.GetPayloadValue<string>("user_app")), Guid.Parse(jsonWebToken.GetPayloadValue<string>("comp")),
                                    int.Parse(jsonWebToken.GetPayloadValue<string>("app")),
                                    jsonWebToken.GetPayloadValue<NoteFieldOptions>("bool"), jsonWebToken.GetPayloadValue<NoteFieldOptions>("tk"));
                        }
                        catch
                        {
                        }
                }
                else
                {
                    // A missing line id becomes 0.
                    data = (token.Type,token.ApplicationUserId, token.CompanyId, token.ApplicationLineId.GetValueOrDefault(),
                            token.ValueBool, token.ValueString);

                    // The stored token is deleted only when the procedure call reports exactly one
                    // affected row; any other count leaves it stored.
                    if (await _context.Database.ExecuteSqlInterpolatedAsync(
                            $"EXEC dbo.GetApplicationOfTokenType @applicationUserApplicationEmailTokenType = {token.Type}") ==
                        1)
                        await Mediator.Send(new DeleteUserApplicationEmailTokenRequest(tokenResult));

                }
            }
            
            if (data is null)
                return BadRequest("Error occured");

            var (type, applicationUserId, companyId, applicationLineId, value, tokenString) = data.Value;

            // Token types other than the two handled cases run nothing and still return Ok.
            switch (type)
            {
                case UserApplicationEmailTokenType.ConfirmApplicationLine:

                    // accept is true only when the bool field equals NoteFieldOptions.Required;
                    // every other option sends false. ExecuteSqlInterpolatedAsync passes the
                    // interpolated values as SQL parameters.
                    await _context.Database.ExecuteSqlInterpolatedAsync(
                        $"EXEC dbo.ApplicationAccept @applicationId = {applicationLineId}, @applicationUserId = {applicationUserId}, @accept = {value == NoteFieldOptions.Required}");
                    break;
                case UserApplicationEmailTokenType.ConfirmMultilevelApplicationLine:
                    // The multilevel procedure also receives the company id and the token-string
                    // field.
                    await _context.Database.ExecuteSqlInterpolatedAsync(
                        $"EXEC dbo.ApplicationAcceptMultilevel @companyId = {companyId}, @applicationId = {applicationLineId}, @applicationUserId = {applicationUserId}, @token = {tokenString}, @accept = {value == NoteFieldOptions.Required}");
                    break;
            }

            return Ok();
        }
    }
}
