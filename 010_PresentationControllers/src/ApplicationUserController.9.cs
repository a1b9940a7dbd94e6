using Application;
using Application.Abstractions.P;
using Application.Auth;
using Application.Controllers;
using Application.Controllers.Resources;
using Application.Features.Applications;
using Application.Features.ApplicationUsers;
using Application.Features.OrganizationsTrees;
using Application.Features.Users;
using Application.Helpers.Static;
using Application.Services;
using Application.Signalr;
using AutoMapper;
using Domain;
using Domain.Entities.Equipments;
using Domain.Enums;
using Domain.StringBuilderPools;
using Google.Apis.Auth;
using Hangfire.Dashboard;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using Domain.Entities.ApplicationsUsers.Cq;

namespace Presentation.Controllers
{
    public partial class ApplicationUserController : CoreController
    {
        //pobieranie zatrudnienia danego podwładnego
        public async Task<IActionResult> HrHistoryApplicationUsersHistSubordinate(int id)
        {
            // Wyciągamy tylko to, co potrzebne od razu
            var hrItem = await _context.UserApplicationHrItems
                .Select(x => new { x.Id, x.UserApplicationId, x.UserId })
                .FirstAsync(x => x.Id == id);

            var userApplication = await _context.UserApplications
                .Select(x => new { x.Id, x.ApplicationId })
                .FirstAsync(x => x.Id == hrItem.UserApplicationId);

            var hrApplicationItem = await _context.ApplicationHrItems
                .FirstAsync(x => x.ApplicationId == userApplication.ApplicationId);

            if (!_repository.UserApplication.HrItemAccess(UserId, GuidCompanyId, id))
                return Forbid();

            var result = await GetUserHrComponentHistory(
                hrItem.UserId,
                hrApplicationItem.HrComponentId,
                0);

            return result;
        }

		public async Task<IActionResult> UpdateUser(string userId, UpdateUserCompanyResource resource)
		{
			bool isMyProfile = UserId == userId;
			int companyId = isMyProfile ? AppId : resource.AppcompanyId;
			int? headerImageId = null;
			string? headerText = null;
			PooledStringBuilder? builderPooled = null;
			StringBuilder? builder = null;
			if (isMyProfile && resource.GuidHeaderImageId != null)
			{
				var company = await _context.ApplicationUserCompanies.FirstAsync(x => x.GuidId == resource.GuidHeaderImageId);
				headerImageId = company.Id;
			}
			if(isMyProfile && resource.HeaderText != null)
			{
				headerText = resource.HeaderText;
			}
			if (headerText == null)
			{
				builderPooled = ApplicationLogService.BuildLogMessageReference(
					_context,
					"Aktualizacja informacji o pracowniku",
					resource.UserId,
					companyId);
				builder = builderPooled.Value;
			}
			await _repositoryActivity.DatabaseTransaction(async () =>
			{
				var result = await _UserService.UpdateUser(userId, resource, companyId, headerImageId, headerText);
			var user = result.Result;
			var message = result.Message;
			if (user != null
			&& !((DomainMapper.EmailRemove(user.Email) == null
			&& DomainMapper.EmailRemove(user.Email2) == null)
			|| (DomainMapper.EmailRemove(user.WorkEmail) == null
			&& DomainMapper.EmailRemove(user.WorkEmail2) == null)))
			{
				await _appHubService.UpdateUserContactsAndAdr(user);
			}
			if (headerText == null && builder != null)
			{
				LogMessageBuilder(
					builder,
					"Aktualizacja informacji o pracowniku.",
					resource.UserId,
					companyId,
					message);
			}
			await _userManager.UpdateAsync(user);
				return _repositoryResult.Ok(message);
			});
			if (headerText == null && builder != null)
				await _repositoryActivity.Add(builder.ToString(), UserId, AppId);
			if (headerText == null && builderPooled != null)
				builderPooled.Dispose();
			return Ok(new { message = "OK" });
		}
    }
}
