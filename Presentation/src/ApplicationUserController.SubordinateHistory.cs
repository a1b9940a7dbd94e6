/*
 * Returns the HR component history of the employee tied to one HR item of a user application. It
 * follows the HR item to its user application and then to the application's HR settings to find
 * which component to read. It checks the caller's access to the item and then hands the employee
 * and component to GetUserHrComponentHistory.
 */
using Application;
using Application.Controllers;
using Application.Controllers.Resources;
using Application.Signalr;
using AutoMapper;
using Domain;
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

            // FirstAsync throws when no row matches, so a missing HR item, user application or
            // application HR entry fails before the access check runs.
            var userApplication = await _context.UserApplications
                .Select(x => new { x.Id, x.ApplicationId })
                .FirstAsync(x => x.Id == hrItem.UserApplicationId);

            var hrApplicationItem = await _context.ApplicationHrItems
                .FirstAsync(x => x.ApplicationId == userApplication.ApplicationId);

            // Access is checked against the HR item id for the current user and company; the
            // history is read only after this passes.
            if (!_repository.UserApplication.HrItemAccess(UserId, GuidCompanyId, id))
                return Forbid();

            // The third argument 0 is passed through unchanged to GetUserHrComponentHistory, and
            // its result is returned as this action's response.
            var result = await GetUserHrComponentHistory(
                hrItem.UserId,
                hrApplicationItem.HrComponentId,
                0);

            return result;
        }
    }
}
