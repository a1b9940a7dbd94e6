/*
 * Serves the report endpoints of the HTTP API. Most actions forward a bound request object to the
 * mediator and return its result. The attendance list instead calls a calendar repository
 * directly, passing the caller's user and company ids. Every action carries its own authorization
 * policy on top of the class-wide sign-in requirement: creating, editing and deleting reports use
 * the create policy, reading uses the report policy, and predefined-report access and work-time
 * settlement use their own policies.
 */
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Authorization;
using Application.CaApplication.Reports.Commands.CreateReport;
using Application.CaApplication.Reports.Commands.DeleteReport;
using Application.CaApplication.Reports.Commands.UpdateReport;
using Application.CaApplication.Reports.Queries.GetCreateReportViewModel;
using Application.CaApplication.Reports.Queries.GetNewsEngagementReport;
using Application.CaApplication.Reports.Queries.GetReportData;
using Application.CaApplication.Reports.Queries.GetReportList;
using Application.CaApplication.Reports.Queries.GetVacationPlanReport;
using Application.CaApplication.WorkTimeSchedules.Queries.GetWorkTimeSchedulesReport;
using Domain.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
[ApiController]
public class ReportController : CoreController
{
    /// <summary>
    /// Within this controller, only the attendance list action uses this repository; every other
    /// action goes through the mediator.
    /// </summary>
    private readonly ICalendarRepository _calendarRepository;

    public ReportController(ICalendarRepository calendarRepository)
    {
        _calendarRepository = calendarRepository;
    }
    
    [Authorize(Policy = AuthRoles.CanReportCreate)]
    [HttpGet("create-view-model")]
    public async Task<CreateReportViewModel> GetCreateReportViewModel()
    {
		// CancellationToken.None is passed, so the query is not tied to the request's abort
		// signal.
		return await Mediator.Send(
			new GetCreateReportViewModelQuery(), CancellationToken.None);
	}

	[Authorize(Policy = AuthRoles.CanReportCreate)]
	[HttpGet("details-view-model/{reportId}")]
	public async Task<CreateReportViewModel> GetReportDetailsViewModel(int reportId)
	{
		// Uses the same query type as the create view model, but builds it with the report id.
		return await Mediator.Send(new GetCreateReportViewModelQuery(reportId), CancellationToken.None);
	}

	[Authorize(Policy = AuthRoles.CanReportCreate)]
    [HttpPost]
    public async Task<int> CreateReport([FromBody] CreateReportCommand command)
    {
        return await Mediator.Send(command);
    }

    [Authorize(Policy = AuthRoles.CanReportCreate)]
    [HttpPut("{id}")]
    public async Task<IActionResult> UpdateReport(int id, [FromBody] UpdateReportCommand command)
    {
        // The id in the route and the id in the body must agree. For example, PUT api/Report/5
        // with a body Id of 7 returns 400 before any command is sent.
        if (id != command.Id)
        {
            return BadRequest("Invalid report Id.");
        }

        command.Id = id;
        await Mediator.Send(command);
        // The response is 200 with the route id, not with anything the handler returns.
        return Ok(id);
    }

    [Authorize(Policy = AuthRoles.CanReportCreate)]
    [HttpDelete("{reportId}")]
    public async Task<IActionResult> DeleteReport(int reportId)
    {
        await Mediator.Send(new DeleteReportCommand(reportId));
        // A successful delete answers 204 with no body.
        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanReportAccessEdit)]
    [HttpPut("access")]
    public async Task<IActionResult> UpdatePredefinedReports([FromBody] UpdatePredefinedReport request)
    {
        try
        {
            var command = await Mediator.Send(request);
			return Ok(command);
		}
        catch (Exception ex)
        {
            // Any exception from the handler is thrown again as SepException carrying only the
            // original message, so callers see that exception type instead of the original one.
            throw new Application.Core.Exceptions.SepException(ex.Message);
        }
    }

    [Authorize(Policy = AuthRoles.CanReport)]
    [HttpGet("custom")]
    public async Task<GetReportDataViewModel> GetCustomReport([FromQuery] GetReportDataQuery query, CancellationToken cancellationToken)
    {
        return await Mediator.Send(query, cancellationToken);
    }

    [Authorize(Policy = AuthRoles.CanReport)]
    [HttpGet("delegation")]
    public async Task<Application.CaApplication.Delegations.Queries.DelegationReportView> GetDelegationReport([FromQuery] Application.CaApplication.Delegations.Queries.GetDelegationReportQuery query)
    {
        return await Mediator.Send(query);
    }

    [Authorize(Policy = AuthRoles.CanReport)]
    [HttpGet("work-time")]
    public async Task<ReportWorkTimeSchedulesBrief> GetWorkTimeReport([FromQuery] GetReportWorkTimeQuery query)
    {
        return await Mediator.Send(query);
    }

    [Authorize(Policy = AuthRoles.CanReport)]
    [HttpGet("news-engagement")]
    public async Task<NewsEngagementReportResponse> GetNewsEngagementReport([FromQuery] GetNewsEngagementReportQuery query, CancellationToken cancellationToken)
    {
        return await Mediator.Send(query, cancellationToken);
    }

    [Authorize(Policy = AuthRoles.CanReport)]
    [HttpGet("news-engagement-titles")]
    public Task<IActionResult> GetNewsEngagementTitles([FromQuery] GetNewsEngagementTitlesQuery query, CancellationToken cancellationToken)
    {
        // The task is returned without being awaited here; the base class helper turns the
        // mediator's result into the action result.
        return FromResultAsync(Mediator.Send(query, cancellationToken));
    }

    [Authorize(Policy = AuthRoles.CanReport)]
    [HttpGet]
    public async Task<ICollection<ReportGroupByCategoryContainer>> GetReports()
    {
        return await Mediator.Send(new GetReportListQuery());
    }

    [Authorize(Policy = AuthRoles.CanReport)]
    [HttpGet("attendance-list")]
    public async Task<GetAttendanceListResponse> GetAttendanceList([FromQuery] UnixTimestamp requestedDay, [FromQuery] int? id, [FromQuery] bool showArchivalUsers = false)
    {
        var date = requestedDay.ToDateTime();

        // Compares against the server's local date, so only a requested day equal to
        // DateTime.Today takes this branch.
        if (date == DateTime.Today)
        {
            // Before 06:00 local time, today's list is shown as the previous day. At 03:30 a
            // request for today yields yesterday's date; at 06:00 or later it stays today. Other
            // days are never shifted.
            if (DateTime.Now.Hour < 6)
            {
                date = date.AddDays(-1);
            }
        }

        // Passes the caller's ids from the base controller together with the adjusted date, the
        // optional id filter and the archival-users flag.
        return await _calendarRepository
            .GetAttendanceList(
                UserId,
                GuidCompanyId,
                date,
                int.MaxValue,
                false,
                id,
                showArchivalUsers);
    }

    [Authorize(Policy = AuthRoles.CanSettlementsWorkTimeSchedule)]
    [HttpGet("work-time-settlement")]
    public async Task<WorkTimeScheduleReportModel> GetWorkTimeScheduleReport([FromQuery] GetWorkTimeSchedulesReportQuery query)
    {
        return await Mediator.Send(query);
    }

    [Authorize(Policy = AuthRoles.CanReport)]
    [HttpGet("vacation-plan")]
    public Task<IActionResult> GetVacationPlan([FromQuery] GetVacationPlanReportQuery query)
    {
        // Unlike the news-engagement actions, no cancellation token reaches the mediator here.
        return FromResultAsync(Mediator.Send(query));
    }
}
