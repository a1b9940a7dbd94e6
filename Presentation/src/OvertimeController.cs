/*
 * ASP.NET Core API controller for employee overtime: it triggers recalculation, serves DevExtreme
 * grid data and month views, reports user-application balance briefs, and lets callers collect,
 * pay off or export overtime. The read endpoints check the company's overtime configuration. When
 * its calculation type is UserApplications, they answer through the user-application service or a
 * Mediator query; otherwise they use the overtime manager. The collect and pay endpoints share one
 * pattern: they default the target user to the caller, check CanCollectOvertime, and call the
 * service. A failed result becomes its own HTTP status code with its errors. GuidCompanyId, UserId
 * and Mediator come from the CoreController base, so every call is scoped to the caller's company.
 */
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Repositories.Overtimes;
using Application.CaApplication.Overtimes.Queries;
using Application.Core.Repositories.Job;
using Application.Core.Services;
using Newtonsoft.Json.Linq;
using Domain.Common;
using Domain.Helpers;
using Application.Core.Helpers;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.DevExtreme;
using DevExtreme.AspNet.Data;
using Domain.Enums;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;

namespace Presentation.Controllers;

/// <summary>
/// The class-level [Authorize] requires an authenticated caller for every action. Individual
/// actions narrow this further with named policies.
/// </summary>
[Authorize]
[Route("api/[controller]")]
public class OvertimeController(
    IOvertimeManager overtimeManager,
    IUserApplicationOvertimeService userApplicationOvertimeService,
    IJobManager jobManager)
    : CoreController
{
    private readonly IOvertimeManager _overtimeManager = overtimeManager;
    private readonly IUserApplicationOvertimeService _userApplicationOvertimeService = userApplicationOvertimeService;
    private readonly IJobManager _jobManager = jobManager;

    #region Calculate
    
    /// <summary>
    /// Recalculates stored overtime for the posted user ids in the caller's company. It returns an
    /// empty 200 and sends no data back.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanCalendarTableAdminView)]
    [HttpPost("calculate")]
    public async Task<IActionResult> GetOvertimes([FromBody] OvertimeCalculateInput input)
    {
        await _overtimeManager.RecalculateForUsers(input.UserIds, GuidCompanyId);

        return Ok();
    }

    #endregion

    #region Queries

    /// <summary>
    /// POST variant for clients that send DevExtreme load options as a JSON string inside the body.
    /// Calling the GET action directly does not re-run its attribute filters, so this action
    /// repeats the same policy.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanSettlementsOvertime)]
    [HttpPost("dx")]
    public async Task<IActionResult> GetOvertimesPost(
        [FromBody] DxStringBody loadOptions)
    {
        var opts =
            JsonConvert.DeserializeObject<DataSourceLoadOptions>(loadOptions.Body); //This converts original body to Devextremem appropriate input.
        return await GetOvertimes(opts);
    }

    [Authorize(Policy = AuthRoles.CanSettlementsOvertime)]
    [HttpGet("dx")]
    public async Task<IActionResult> GetOvertimes(DataSourceLoadOptions loadOptions)
    {
        // The options are adjusted before the branch, so both data sources below are loaded with
        // the same options.
        DxSettings.DxFillLoadOptions(loadOptions, false,"Date", true, "Id");
        var overtimeConfiguration = await _overtimeManager.TryGetOvertimeConfig(GuidCompanyId);
        // The null-conditional check means a company with no overtime configuration falls through
        // to the overtime manager path.
        if (overtimeConfiguration?.CalculationType == OvertimeCalculationType.UserApplications)
        {
            // A missing OnlySettled value becomes false, so that flag is only passed as true when
            // the client sets it explicitly.
            var allSummaryRowsForCompany = await _userApplicationOvertimeService.GetOvertimeSummaryDxModel(
                GuidCompanyId,
                loadOptions.OnlySettled ?? false);
                
            return Ok(DataSourceLoader.Load(allSummaryRowsForCompany, loadOptions));
        }
        
        // ToList materialises the manager's rows before DataSourceLoader runs, so filtering,
        // sorting and paging happen in memory on the full list. Unlike the branch above, this
        // source also receives the caller's UserId.
        var res = DataSourceLoader.Load(_overtimeManager.GetOvertimes(UserId, GuidCompanyId)
            .Select(x => x.ToOvertimeSummaryDxModel()).ToList(), loadOptions);
        return Ok(res);
    }

    [Authorize]
    [HttpGet]
    public async Task<IActionResult> GetOvertimesMonthView([FromQuery] GetOvertimeMonthView param)
    {
        if (string.IsNullOrWhiteSpace(param.UserId))
        {
            param.UserId = UserId;
        }

        // The request is forbidden only when both tests fail: the caller has no "rol" claim equal
        // to CanSettlementsOvertime, and the service refuses collection rights for the target
        // user.
        if (!User.Claims.Any(claim => claim.Type == "rol" && claim.Value == AuthRoles.CanSettlementsOvertime)
            && !_userApplicationOvertimeService.CanCollectOvertime(GuidCompanyId, potentialManagerId: UserId, userId: param.UserId))
        {
            return Forbid();
        }

        // Zero stands for "not supplied" and is replaced from the server's current date. For
        // example, Month=0 and Year=2024 yields today's month in 2024.
        if (param.Month == 0)
        {
            param.Month = DateTime.Today.Month;
        }

        if (param.Year == 0)
        {
            param.Year = DateTime.Today.Year;
        }

        var overtimeConfiguration = await _overtimeManager.TryGetOvertimeConfig(GuidCompanyId);
        // In UserApplications mode, Year and Month are ignored. The response is an object with a
        // single userBalance property, so its shape differs from the manager branch below.
        if (overtimeConfiguration?.CalculationType == OvertimeCalculationType.UserApplications)
        {
            var userBalance = await Mediator.Send(
                request: new GetUserApplicationOvertimeBalanceWidgetQuery(param.UserId, param.Language)
            );
            
            return Ok(new
            {
                userBalance
            });
        }

        var queryResult = await _overtimeManager.GetOvertimesMonthView(
            param.Year, param.Month, param.UserId, GuidCompanyId, param.Language);
        return Ok(queryResult);
    }

    [Authorize]
    [HttpGet("userApplication/brief")]
    public async Task<IActionResult> GetOvertimesUserApplicationOvertimeBrief(
        [FromQuery] string? userId,
        [FromQuery] UnixTimestamp? date,
        CancellationToken cancellationToken)
    {
        // The target user defaults to the caller and the date defaults to today. Without a date,
        // the brief covers the period containing today.
        var result = await _userApplicationOvertimeService.GetBalancePeriodBriefForDateAsync(
            GuidCompanyId,
            userId ?? UserId,
            date?.ToDateTime() ?? DateTime.Today,
            cancellationToken);
        
        // A null brief is returned as 204 No Content rather than an empty object.
        if (result == null)
        {
            return NoContent();
        }
        
        // Each TimeSpan is rounded to the nearest minute and formatted as short time.
        // detectNegativeTime is true for the From and Payed fields and false for the Collected,
        // ToCollect, TotalTimeToPay and TotalTimePayed fields; the plain day counts and period
        // bounds pass through unchanged.
        var response = new
        {
            result.Start, 
            result.End,
            result.ActualBillingPeriod,
            result.DaysFromUserApplication,
            TimeFromUserApplication = result.TimeFromUserApplication
                .RoundToNearestMinute(detectNegativeTime: true)
                .ToShortTime(),
            TimeFromHolidayUserApplication = result.TimeFromHolidayUserApplication
                .RoundToNearestMinute(detectNegativeTime: true)
                .ToShortTime(),
            TimeFromHolidayUserApplicationLocked = result.TimeFromHolidayUserApplicationLocked
                .RoundToNearestMinute(detectNegativeTime: true)
                .ToShortTime(),
            result.DaysCollectedFromUserApplication,
            TimeCollectedFromUserApplication = result.TimeCollectedFromUserApplication
                .RoundToNearestMinute(detectNegativeTime: false)
                .ToShortTime(),
            TimeCollectedFromHolidayUserApplication = result.TimeCollectedFromHolidayUserApplication
                .RoundToNearestMinute(detectNegativeTime: false)
                .ToShortTime(),
            TimePayedFromUserApplication = result.TimePayedFromUserApplication
                .RoundToNearestMinute(detectNegativeTime: true)
                .ToShortTime(),
            TimePayedFromHolidayUserApplication = result.TimePayedFromHolidayUserApplication
                .RoundToNearestMinute(detectNegativeTime: true)
                .ToShortTime(),
            TotalTimeToCollectByManager = result.TotalTimeToCollectByManager
                .RoundToNearestMinute(detectNegativeTime: false)
                .ToShortTime(),
            TotalTimeToCollectByOwner = result.TotalTimeToCollectByOwner
                .RoundToNearestMinute(detectNegativeTime: false)
                .ToShortTime(),
            result.TotalDaysFromUserApplications,
            TotalTimeFromUserApplication = result.TotalTimeFromUserApplication
                .RoundToNearestMinute(detectNegativeTime: true)
                .ToShortTime(),
            TotalTimeFromHolidayUserApplication = result.TotalTimeFromHolidayUserApplication
                .RoundToNearestMinute(detectNegativeTime: true)
                .ToShortTime(),
            TotalTimeToPay = result.TotalTimeToPay
                .RoundToNearestMinute(detectNegativeTime: false)
                .ToShortTime(),
            TotalTimePayed = result.TotalTimePayed
                .RoundToNearestMinute(detectNegativeTime: false)
                .ToShortTime()
        };
        
        return Ok(response);
    }
    
    /// <summary>
    /// Builds an extended report for the company's users between two dates, optionally limited by
    /// the user id list in the body. A null result becomes 204.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanSettlementsOvertime)]
    [HttpPost("userApplication/brief/monthly-period")]
    public async Task<IActionResult> GetOvertimesUserApplicationOvertimeBrief(
        [FromQuery] UnixTimestamp? startDate,
        [FromQuery] UnixTimestamp? endDate,
        [FromBody] List<string>? userIdsToFilter,
        CancellationToken cancellationToken)
    {
        // When both dates are omitted, the range runs from the first to the last day of the
        // current month. Either bound can be supplied on its own.
        var result = await _userApplicationOvertimeService.GetOvertimeBetweenDatesExtendedReportAllUsers(
            GuidCompanyId,
            startDate?.ToDateOnly() ?? DateTime.Today.GetFirstDayOfMonth().ToDateOnly(),
            endDate?.ToDateOnly() ?? DateTime.Today.GetLastDayOfMonth().ToDateOnly(),
            userIdsToFilter: userIdsToFilter,
            cancellationToken);
        
        if (result == null)
        {
            return NoContent();
        }
        
        return Ok(result);
    }

    #endregion

    #region Collect
    
    [Authorize]
    [HttpPost("userApplication/collect-day/{date:timestamp}")]
    public async Task<IActionResult> CollectDayFromUserApplicationOvertimeBalance(
        [FromQuery] string? userId,
        UnixTimestamp date,
        CancellationToken cancellationToken)
    {
        // With no userId in the query, callers act on their own balance. Comparing UserId with
        // userId then sets asOwner to true.
        userId ??= UserId;

        if (!_userApplicationOvertimeService.CanCollectOvertime(GuidCompanyId, potentialManagerId: UserId, userId: userId))
        {
            return Forbid();
        }
        
        var result = await _userApplicationOvertimeService.CollectOvertimeDayAsync(
            GuidCompanyId,
            new ApplicationOvertimeCollectDayDto(userId, date.ToDateOnly()),
            asOwner: UserId == userId,
            cancellationToken);

        // A failed result is returned with the status code it carries plus an Errors object. On
        // success the whole result is returned with 200.
        return result.Failed
            ? StatusCode((int)result.HttpStatusCode, new { result.Errors })
            : Ok(result);
    }

    /// <summary>
    /// This overload shares its name with the collect-day action and is told apart only by route.
    /// Both timestamps are converted with ToDateTime, so the time of day is kept, unlike the
    /// DateOnly used for a whole day.
    /// </summary>
    [Authorize]
    [HttpPost("userApplication/collect-time/{startDate:timestamp}/{endDate:timestamp}")]
    public async Task<IActionResult> CollectDayFromUserApplicationOvertimeBalance(
        [FromQuery] string? userId,
        UnixTimestamp startDate,
        UnixTimestamp endDate,
        CancellationToken cancellationToken)
    {
        userId ??= UserId;

        if (!_userApplicationOvertimeService.CanCollectOvertime(GuidCompanyId, potentialManagerId: UserId, userId: userId))
        {
            return Forbid();
        }

        var result = await _userApplicationOvertimeService.CollectOvertimeAsync(
            GuidCompanyId,
            new ApplicationOvertimeCollectTimeDto(userId, startDate.ToDateTime(), endDate.ToDateTime()),
            asOwner: UserId == userId,
            cancellationToken);

        return result.Failed
            ? StatusCode((int)result.HttpStatusCode, new { result.Errors })
            : Ok(result);
    }

    #endregion

    #region Pay

    /// <summary>
    /// The time route value is cast to long and read as milliseconds. For example, 5400000 becomes
    /// a TimeSpan of 1 hour 30 minutes to pay off as of date, which defaults to today.
    /// </summary>
    [Authorize]
    [HttpPost("userApplication/pay-time/{time:timestamp}")]
    public async Task<IActionResult> PayTimeFromUserApplicationOvertimeBalance(
        [FromQuery] string? userId,
        [FromQuery] UnixTimestamp? date,
        [FromQuery] bool? skipLockedHolidayTime,
        UnixTimestamp time,
        CancellationToken cancellationToken)
    {
        userId ??= UserId;

        // The date is resolved before the permission check. Only the check decides whether the
        // service call happens.
        var dateOnly = date?.ToDateOnly() ?? DateTime.Today.ToDateOnly();

        if (!_userApplicationOvertimeService.CanCollectOvertime(GuidCompanyId, potentialManagerId: UserId, userId: userId))
        {
            return Forbid();
        }

        // When the client omits skipLockedHolidayTime, it is treated as true.
        var skipLockedHolidayTimeSafe = skipLockedHolidayTime ?? true;

        var result = await _userApplicationOvertimeService.PayOffOvertimeAsync(
            GuidCompanyId,
            dateOnly,
            timeToPay: TimeSpan.FromMilliseconds((long)time),
            userId,
            skipLockedHolidayTimeSafe,
            cancellationToken);
        
        return result.Failed
            ? StatusCode((int)result.HttpStatusCode, new { result.Errors })
            : Ok(result);
    }

    /// <summary>
    /// Pays off the whole billing period that contains date, with the same user, date and flag
    /// defaults as the single-amount action. On success it returns an empty 200 instead of the
    /// service result.
    /// </summary>
    [Authorize]
    [HttpPost("userApplication/pay-time")]
    public async Task<IActionResult> PayTimeFromUserApplicationOvertimeBalancePeriodAll(
        [FromQuery] string? userId,
        [FromQuery] UnixTimestamp? date,
        [FromQuery] bool? skipLockedHolidayTime,
        CancellationToken cancellationToken)
    {
        userId ??= UserId;

        var dateOnly = date?.ToDateOnly() ?? DateTime.Today.ToDateOnly();

        if (!_userApplicationOvertimeService.CanCollectOvertime(GuidCompanyId, potentialManagerId: UserId, userId: userId))
        {
            return Forbid();
        }

        var skipLockedHolidayTimeSafe = skipLockedHolidayTime ?? true;

        var result = await _userApplicationOvertimeService.PayOffBillingPeriodAsync(
            GuidCompanyId,
            dateOnly,
            userId,
            skipLockedHolidayTimeSafe,
            cancellationToken);

        return result.Failed
            ? StatusCode((int)result.HttpStatusCode, new { result.Errors })
            : Ok();
    }
    
    #endregion

    #region Export
    
    /// <summary>
    /// Only enqueues a background export job for the caller's company and returns 200 at once. The
    /// response does not show whether the export later succeeds.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanSettlementsOvertimeExportToHrValues)]
    [HttpGet("userApplication/export-to-hr-values")]
    public IActionResult ExportActualUserApplicationOvertimeToHrValues()
    {
        _jobManager.EnqueueOvertimeExport(false, GuidCompanyId);
        return Ok();
    }

    #endregion
}
