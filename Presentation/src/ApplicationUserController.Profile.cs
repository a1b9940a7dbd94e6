/*
 * Serves two read-only user endpoints scoped to the company of the current request: a flat summary
 * taken from the user's membership in that company joined with the user record, and a fuller
 * profile built by the user repository from the company's Stanowisko ids and the current local
 * time.
 */
using Application.Controllers;
using Application.Controllers.Resources;
using Domain.Common;
using Domain.Helpers;
using DevExtreme.AspNet.Data;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.Security.Claims;

namespace Presentation.Controllers
{
    public partial class ApplicationUserController : CoreController
    {
        [HttpGet("shortInfo/{userId}")]
        public async Task<IActionResult> GetShortUserInfo(string userId)
        {
            // Only a membership of this user in the current company matches, so a user known only
            // to other companies gets 404; both ErpUpdate flags are negated from the Disable
            // columns, so true means updates are on.
            var user = await _context.ApplicationUserCompany
                        .Where(c => c.ApplicationUserId == userId && c.CompanyId == GuidCompanyId)
                        .Select(c => new
                        {
                            c.UserName, c.Email, ErpUpdate = !c.DisableErpUpdate, 
                            BirthDate = c.ApplicationUser.BirthDate.ToUnixTimestamp(), 
                            c.ApplicationUser.FirstName, c.ApplicationUser.LastName, 
                            c.ApplicationUser.DomainUser, c.PhoneNumber, 
                            c.ApplicationUser.Pesel, UserErpUpdate = !c.ApplicationUser.DisableErpUpdate, 
                            c.ApplicationUser.ForExport
                        })
                        .FirstOrDefaultAsync();

            if (user == null)
                return NotFound();

            return Ok(user);
        }

        [HttpGet("profile/{userId}")]
        public async Task<IActionResult> GetUserProfile(string userId)
        {
            // Read once into locals so the company lookup and the repository call use the same
            // company id and timestamp.
            var guidCompanyId = GuidCompanyId;
            var now = DateTime.Now;

            // Only the two Stanowisko ids are projected, since they are all the repository call
            // needs from the company.
            var companyCcId = await _context.Companies
                            .Select(c => new { c.Id, c.StanowiskoId, c.StanowiskoParentId })
                            .FirstOrDefaultAsync(c => c.Id == guidCompanyId);

            var userDetails = _repository.User.GetUserDetails(userId, guidCompanyId, 
                                            now, false, companyCcId.StanowiskoId, 
                                            companyCcId.StanowiskoParentId);

            return Ok(userDetails);
        }
    }
}
