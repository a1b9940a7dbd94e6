/*
 * Generates default work times for a list of users across the whole month containing a given date.
 * It sends one GenerateWorkTimesCommand per user through Mediator, and the action is guarded by
 * its own authorization policy.
 */
using System.Reflection.Metadata;
using Application;
using Application.CaApplication.WorkTimes.Commands.GenerateWorkTimes;
using Application.CaApplication.WorkTimeSchedules.Commands.UpdateWorkTimeSchedule;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Application.CaWebAPI.Resources;
using Application.Core.Authorization;
using Domain.Helpers;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public class WorkTimeController : CoreController
{
    [Authorize(Policy = AuthRoles.CanCalendarTableGenerateDefaultWorkTimes)]
    [HttpPost("generate-default-work-times")]
    public async Task<IActionResult> GenerateDefaultWorkTimes([FromBody] GenerateDefaultWorkTimesBody body)
    {
        var date = body.Date.ToDateTime("yyyy-MM-dd");
        // A null result means the date did not match yyyy-MM-dd, and the request returns 400
        // before any command is sent.
        if (date == null)
        {
            return BadRequest("Invalid date format.");
        }

        // Users are processed one after another; if one command throws, users already handled keep
        // their generated times and later users are skipped.
        foreach (var userId in body.UserIds)
        {
            var command = new GenerateWorkTimesCommand
            {
                UserId = userId,
                StartDate = date.Value.GetFirstDayOfMonth().ToString("yyyy-MM-dd"),
                EndDate = date.Value.GetLastDayOfMonth().ToString("yyyy-MM-dd")
            };

            await Mediator.Send(command);
        }

        return NoContent();
    }
}
