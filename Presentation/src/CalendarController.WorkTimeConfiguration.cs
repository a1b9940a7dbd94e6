/*
 * Handles a GET request that reads one work time configuration row for the company in
 * GuidCompanyId and returns it as JSON. A single EF Core query projects the row into an anonymous
 * object in the database, so only the selected columns and the linked roles, groups and
 * applications are loaded. The action takes no input, so the company scope comes only from the
 * controller's GuidCompanyId.
 */
using Application.Core.Models.Dto;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers
{
    [Authorize]
    public partial class CalendarController : CoreController
    {

        /// <summary>
        /// Read-only action with no parameters; its route segment is added to whatever route prefix
        /// the controller declares.
        /// </summary>
        [HttpGet("GetConfigurationTest")]
        public async Task<IActionResult> GetConfigurationTest()
        {

            // EF Core translates the whole Select into SQL, so navigation properties read inside
            // it are joined without an Include. Each linked application becomes null when its
            // foreign key is null; otherwise it keeps only Id, Name, Color and Icon, and its raw
            // id is returned next to it. AbsenceApplicationId is the exception, since it sits with
            // the scalar fields above. The two WorkTimeValidatorDestinationDto objects are always
            // built, so a configuration with no overtime roles still yields RoleIds as an empty
            // list, not null. If no row matches the company, the result is null.
            var Configuration = await _context.WorkTimeConfigurations
.Where(c => c.CompanyId == this.GuidCompanyId)
    .Select(c => new
    {
        c.AcceptanceApplicationSwitch,
        c.OvertimeApplicationSwitch,
        c.LatenessApplicationSwitch,
        c.EarlyExitApplicationSwitch,
        c.EarlyExitApplicationGenerateImmediatelySwitch,
        c.PrivateExitApplicationSwitch,
        c.AbsenceApplicationSwitch,
        c.AbsenceApplicationTolerance,
        c.AbsenceApplicationGenerateImmediatelySwitch,
        c.AbsenceApplicationId,
        c.WorkTimeValidatorApplicationSwitch,
        c.WorkTimeValidatorGenerateImmediatelySwitch,
        c.OvertimeApplicationTolerance,

        // Cross-roles load
        WorkTimeValidatorApplication = c.WorkTimeValidatorApplicationId != null ?
            new
            {
                Id = c.WorkTimeValidatorApplication.Id,
                Name = c.WorkTimeValidatorApplication.Name,
                Color = c.WorkTimeValidatorApplication.Color,
                Icon = c.WorkTimeValidatorApplication.Icon,
            }
            : null,

        WorkTimeValidatorApplicationId = c.WorkTimeValidatorApplicationId,

        OvertimeApplicationValidator = new WorkTimeValidatorDestinationDto
        {
            RoleIds = c.OvertimeApplicationRoles.Select(x => x.RoleId).ToList(),
            GroupIds = c.OvertimeApplicationGroups.Select(x => x.GroupId).ToList(),
        },

        ValidatorApplicationValidator = new WorkTimeValidatorDestinationDto
        {
            RoleIds = c.ValidatorApplicationRoles.Select(x => x.RoleId).ToList(),
            GroupIds = c.ValidatorApplicationGroups.Select(x => x.GroupId).ToList(),
        },

        // Aplications load
        AbsenceApplication = c.AbsenceApplicationId != null ?
            new { Id = c.AbsenceApplication.Id, Name = c.AbsenceApplication.Name, Color = c.AbsenceApplication.Color, Icon = c.AbsenceApplication.Icon }
            : null,

        PrivateExitApplication = c.PrivateExitApplicationId != null ?
            new { Id = c.PrivateExitApplication.Id, Name = c.PrivateExitApplication.Name, Color = c.PrivateExitApplication.Color, Icon = c.PrivateExitApplication.Icon }
            : null,

        PrivateExitApplicationId = c.PrivateExitApplicationId,

        LatenessApplication = c.LatenessApplicationId != null ?
            new { Id = c.LatenessApplication.Id, Name = c.LatenessApplication.Name, Color = c.LatenessApplication.Color, Icon = c.LatenessApplication.Icon }
            : null,

        LatenessApplicationId = c.LatenessApplicationId,

        OvertimeApplication = c.OvertimeApplicationId != null ?
            new { Id = c.OvertimeApplication.Id, Name = c.OvertimeApplication.Name, Color = c.OvertimeApplication.Color, Icon = c.OvertimeApplication.Icon }
            : null,

        OvertimeApplicationId = c.OvertimeApplicationId,

        AcceptanceApplication = c.AcceptanceApplicationId != null ?
            new { Id = c.AcceptanceApplication.Id, Name = c.AcceptanceApplication.Name, Color = c.AcceptanceApplication.Color, Icon = c.AcceptanceApplication.Icon }
            : null,

        AcceptanceApplicationId = c.AcceptanceApplicationId,

        EarlyExitApplication = c.EarlyExitApplicationId != null ?
            new { Id = c.EarlyExitApplication.Id, Name = c.EarlyExitApplication.Name, Color = c.EarlyExitApplication.Color, Icon = c.EarlyExitApplication.Icon }
            : null,

        EarlyExitApplicationId = c.EarlyExitApplicationId,

        ChangeLocationApplication = c.ChangeLocationApplicationId != null ?
            new { Id = c.ChangeLocationApplication.Id, Name = c.ChangeLocationApplication.Name, Color = c.ChangeLocationApplication.Color, Icon = c.ChangeLocationApplication.Icon }
            : null,

        ChangeLocationApplicationId = c.ChangeLocationApplicationId
    })
    .FirstOrDefaultAsync();



            // With the default ASP.NET Core output formatters, Ok(null) for a company without a
            // configuration row becomes a 204 No Content response, not a 200 with a JSON body.
            return Ok(Configuration);
        }
    }
}
