/*
 * Handles two POST actions on the calendar controller: a pattern-period conflict check and a
 * summary of an employee's current work-time status. The status action uses the company and user
 * of the current request to fetch today's entry through the mediator, and reads records dated from
 * yesterday onward from a work-time cache. It trims both record lists to three, converts times to
 * Unix timestamps and short time strings, and returns them with the day's schedule and a role flag
 * as one anonymous JSON object.
 */
using FluentValidation;
using ePracownik_crypto;
using Application.Controllers.Resources;
using System.Data;
using Domain.Enums;
using Domain.Common;
using DevExtreme.AspNet.Data.ResponseModel;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Presentation.Controllers;
using MediatR;
using System.ComponentModel.DataAnnotations;
using Domain;
using Newtonsoft.Json;
using Application;
using Application.DomainExtensions;
using Domain.Helpers;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Text.Json;
using Application.Abstractions;
using Application.Common;
using Application.CaApplication.Calendar;
using Application.CaApplication.WorkTimes.Queries.GetWorkTimes;
using Application.Core.Authorization;
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Dto;
using Application.Core.Services;
using Application.Core.Solid.NightHours;
using AutoMapper.QueryableExtensions;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Primitives;

namespace Presentation.Controllers;

public partial class CalendarController : CoreController
{
    /// <summary>
    /// The action adds no checks of its own; the mediator's handler for CheckPatternConflictQuery
    /// decides which conflicts are returned.
    /// </summary>
    [Microsoft.AspNetCore.Mvc.HttpPost, Route("[action]")]
    [ProducesResponseType<List<PatternPeriodConflictResponse>>(StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status401Unauthorized)]
    [ProducesResponseType(StatusCodes.Status403Forbidden)]
    
    public async Task<List<PatternPeriodConflictResponse>> CheckPatternPeriodConflicts(CheckPatternConflictQuery query)
    {
        var result = await _mediator.Send(query);
            
        return result;
    }
    
    /// <summary>
    /// Pobiera informacje o aktualnym statusie paska czasu pracownika w danym dniu.
    /// Zwraca datę aktualnego paska, listę dzisiejszych wejść/wyjść oraz szczegóły ostatnich pasków pracy z wybranych dni.
    /// </summary>
    /// <remarks>
    /// Endpoint służy do monitorowania postępu pracy pracownika w systemie ewidencji czasu pracy. 
    /// Zwraca informacje w formacie Unix Timestamp (UTC) oraz dodatkowe metadane dotyczące typów czasu i ustawień firmy.
    /// </remarks>
    /// <returns>Obiekt zawierający szczegółowe dane o statusie czasu pracy, ustawieniach pracownika oraz informacjach o firmie</returns>
    /// <response code="200">Zwraca informacje o aktualnym statusie paska czasu pracownika</response>
    /// <response code="401">Niezalogowany - brak aktywnej sesji użytkownika</response>
    /// <response code="403">Brak dostępu do danej firmy</response>
    [Microsoft.AspNetCore.Mvc.HttpPost, Route("[action]")]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status401Unauthorized)]
    [ProducesResponseType(StatusCodes.Status403Forbidden)]
    public async Task<IActionResult> GetCurrentWorkTimeStatus()
    {
        // Company and user identifiers come from the base controller; the cached user object is
        // needed later only for the role check in the response.
        var companyId = GuidCompanyId;
        var userId = UserId;
        var user = _cache.Find(userId);

        // The null-forgiving operator makes an existing company row a precondition, because the
        // next line reads RcpExitCalculationType from it directly.
        var company = await _context.Companies.FirstOrDefaultAsync(x => x.Id == companyId);
        var exitCalculation = company!.RcpExitCalculationType;
        
        // Today's date comes from the repository, and yesterday is derived from it. Reading from
        // yesterday keeps a shift that began on day D-1 visible on day D.
        var today = _workTimeRepository.GetTodayDate();

        var yesterday = today.AddDays(-1);

        // The range starts and ends on today, so the handler covers a single day. Only the first
        // element is used, and it is null when the list is empty.
        var workTimeListResponse = await _mediator.Send(
            new GetWorkTimeEndQuery
            {
                StartDate = today, EndDate = today, CompanyId = companyId, UserId = UserId
            });
        var workTimeResponse = workTimeListResponse.FirstOrDefault();

        // The count is taken before the list is cut to three, so the client still gets the full
        // number of today's records. It is null when there is no entry or no RcpData.
        var currentWorkTimesCount = workTimeResponse?.RcpData?.Count;
        
        // Today's list is sorted by entrance before the cut, so the result is the three newest
        // records of the day in newest-first order.
        var currentWorkTimes = workTimeResponse?.RcpData
            ?.OrderByDescending(c => c.Entrance)
            .Take(3)
            .Select(c => new
            {
                c.Id,
                c.Date,
                c.Entrance,
                c.Exit,
                c.EntranceOriginal,
                c.ExitOriginal,
                c.TimeType
            })
            .OrderByDescending(c => c.Entrance)
            .ToList();

        // The cache is filtered to this user and to dates from yesterday onward, then sorted
        // newest entrance first. Because of that order, Take(3) below keeps the three latest
        // records.
        var workTimes = _workTimeCache
            .Where(x => x.UserId == userId && x.Date >= yesterday)
            .OrderByDescending(c => c.Entrance)
            .ToList();
        
        // The total is also taken before trimming, the same as for today's records.
        var userWorkTimesCount = workTimes.Count;
        
        var userWorkTimes = workTimes
            .Take(3)
            .Select(c => new
            {
                c.Id,
                c.Date,
                c.Entrance,
                c.Exit,
                c.TimeType
            })
            .ToList();
        

        // TimeOfDay.Minutes is only the minute part of the time, not the total minutes since
        // midnight; 08:45 gives 45. A record with no entrance or exit gets null for its Unix and
        // minute fields.
        var currentWorkTimesExtended = currentWorkTimes?.Select(c => new
        {
            c.Id,
            Date = c.Date.ToUnixTimestamp(),
            EntranceUnix = c.Entrance?.ToUnixTimestamp(),
            ExitUnix = c.Exit?.ToUnixTimestamp(),
            EntranceTime = c.Entrance.ToShortTime(),
            EntranceTimeMinutes = c.Entrance?.TimeOfDay.Minutes,
            ExitTime = c.Exit.ToShortTime(),
            ExitTimeMinutes = c.Exit?.TimeOfDay.Minutes,
            c.TimeType,
            Type = WorkTime.GetTypeName(c.TimeType)
        }).ToList();

        // This list gets the same shape without the Unix entrance and exit fields, which were not
        // kept in userWorkTimes.
        var userWorkTimesExtended = userWorkTimes.Select(c => new
        {
            c.Id,
            Date = c.Date.ToUnixTimestamp(),
            EntranceTime = c.Entrance.ToShortTime(),
            EntranceTimeMinutes = c.Entrance?.TimeOfDay.Minutes,
            ExitTime = c.Exit.ToShortTime(),
            ExitTimeMinutes = c.Exit?.TimeOfDay.Minutes,
            c.TimeType,
            Type = WorkTime.GetTypeName(c.TimeType)
        }).ToList();
        
        // The schedule fields are null when the mediator returned no entry. CurrentWorkTimeFirst
        // is the newest record of today because of the descending order. TimeToWork is sent in
        // milliseconds, so eight hours becomes 28,800,000.
        return Ok(new
        {
            StartDate = workTimeResponse?.Schedule?.ScheduleStart?.ToUnixTimestamp(),
            EndDate = workTimeResponse?.Schedule?.ScheduleEnd?.ToUnixTimestamp(),
            BackgroundColor = workTimeResponse?.Schedule?.ScheduleBackgroundColor,
            ScheduleDayName = workTimeResponse?.Schedule?.ScheduleDayName,
            ScheduleEventName = workTimeResponse?.Schedule?.ScheduleEventName,
            CurrentWorkTime = currentWorkTimesExtended,
            CurrentWorkTimeCount = currentWorkTimesCount,
            CurrentWorkTimeFirst = currentWorkTimesExtended?.FirstOrDefault(),
            WorkTime = userWorkTimesExtended,
            WorkTimeCount = userWorkTimesCount,
            TimeToWork = workTimeResponse?.TimeToWork.TotalMilliseconds,
            IsAccountant = user.InRole(companyId, _cache, AuthRoles.CanCalendarWorkTimeCheckLocation, true),
            RcpExitCalculationType = exitCalculation
        });
        
    }
}
