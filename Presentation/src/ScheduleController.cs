/*
 * Serves schedule endpoints for one company: checking proposed daily working hours against the
 * user's work scheme, reporting the monthly working-time standard, and reading or changing who may
 * edit schedules and how far ahead. Every call is scoped by the inherited GuidCompanyId, and most
 * calls pass straight through to the schedule repository. ValidateSchedules is the only method
 * with its own logic. It overlays the posted hours onto calendar days loaded around each posted
 * date, validates that date and its two neighbours, and collects one error per failing day. The
 * administration-policy endpoints manage the edit-option settings, including an ordered list of
 * forward-edit rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core;
using AutoMapper;
using Domain;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Domain.Helpers;
using Application.Controllers.Resources;
using Application.CaApplication.Schedules.Queries.GetScheduleCorrectnessOfChange;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.CalendarDayEntities;
using Domain.Common;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    public class ScheduleController : CoreController
    {
        private readonly IScheduleRepository _scheduleRepository;
        private readonly IApplicationUserRepository _applicationUserRepository;
        private readonly ICalendarDayService _calendarDayService;
        private readonly IAppDbContext _context;
        /// <summary>
        /// User lookup that ValidateSchedules and GetWorkTimeStandard use to resolve a user, and
        /// from that their work scheme, by id.
        /// </summary>
        private readonly ICache _userCache;

        public ScheduleController(
            IScheduleRepository scheduleRepository, 
            IApplicationUserRepository applicationUserRepository,
            ICalendarDayService calendarDayService,
            IAppDbContext context,
            ICache userCache)
        {
            _scheduleRepository = scheduleRepository;
            _applicationUserRepository = applicationUserRepository;
            _calendarDayService = calendarDayService;
            _context = context;
            _userCache = userCache;

        }
        
        /// <summary>
        /// Returns only the failing days; days that pass produce no entry, and an empty body gives
        /// an empty list.
        /// </summary>
        [HttpPost("daily-working-time-validation/{userId}/{language}")]
        public async Task<List<ValidateSchedulesResult>> ValidateSchedules(string userId, string language, 
            [FromBody] List<ValidateScheduleDto> hours)
        {
            var result = new List<ValidateSchedulesResult>();
            // An unknown user id ends the call with an empty list rather than an error response.
            var user = _userCache.FindUser(userId);
            
            if (user is null)
            {
                return result;
            }

            // Company warning settings passed to every Validate call; this is null when no company
            // row matches GuidCompanyId.
            var rcpWarningConfiguration =  await _context.Companies
                .Where(x => x.Id == GuidCompanyId)
                .Select(x => x.RcpWarningConfiguration)
                .FirstOrDefaultAsync();
            
            
            // Entries are grouped by calendar date, so several posted intervals for one date form
            // a single group, and each date is handled once in the outer loop.
            var dayToUserDtos = hours.ToLookup(c => c.Date.ToDateTime());
            foreach (var lookup in dayToUserDtos)
            {
                var day = lookup.Key;
                
                // The scheme is looked up per date, so each day is checked against the scheme that
                // applies on that day.
                var workScheme = user.GetScheme(GuidCompanyId, day);

                // Loads calendar days from 10 days before to 10 days after the date, which covers
                // the day before and the day after that are validated below.
                var days = await _calendarDayService.GetList(day.AddDays(-10), day.AddDays(10), userId, GuidCompanyId);
                // Every posted date is overlaid onto the loaded window, not just the current one,
                // so validation sees the whole submitted plan; posted dates outside the window
                // find no calendar day and are skipped.
                foreach (var validateScheduleDto in hours.ToLookup(c => c.Date.ToDateTime()))
                {
                    var calendarDay = days.FirstOrDefault(c => c.Day == validateScheduleDto.Key);
                     
                    if (calendarDay != null)
                    {
                        // Start comes from the first entry's TimeStart and end from the last
                        // entry's TimeEnd, in request order, so a date's intervals are expected in
                        // chronological order; otherwise the span is taken from whichever entries
                        // happen to come first and last.
                        var first = validateScheduleDto.First();
                        var last = validateScheduleDto.Last();
                        
                        var timeSpanOfStart  = first.TimeStart.TryToTimeSpan();
                        var timeSpanOfEnd  = last.TimeEnd.TryToTimeSpan();
                        
                        // Posted hours replace the stored scheduled hours instead of adding to
                        // them: the total is reset, then rebuilt from each entry's WorkTime. For
                        // example, entries of 4:00 and 3:30 give 7:30 in ticks, and an entry whose
                        // WorkTime does not parse adds nothing.
                        calendarDay.ScheduleWorkHoursTicks = 0L;
                        foreach (var ticks in validateScheduleDto)
                        {
                            var dd = ticks.WorkTime.TryToTimeSpan();
                            if (dd != null)
                            {
                                calendarDay.ScheduleWorkHoursTicks += dd.Value.Ticks;
                            }
                        }

                        // Start and end are overwritten only when they parse; otherwise the loaded
                        // values stay. The time of day is added to the date key to form a full
                        // timestamp.
                        if (timeSpanOfStart.HasValue)
                        {
                            calendarDay.ScheduleStart = validateScheduleDto.Key.Add(timeSpanOfStart.Value);
                        }

                        if (timeSpanOfEnd.HasValue)
                        {
                            calendarDay.ScheduleEnd = validateScheduleDto.Key.Add(timeSpanOfEnd.Value);
                        }
                        
                        
                    }
                }

                var validationService = new CalendarDayValidationService(day.Year);
                // Validates the day before, the day itself and the day after, because i - 1 runs
                // through -1, 0 and +1; this way a neighbour's result is reported too.
                for (var i = 0; i < 3; i++)
                {
                    var dayToValidation = day.AddDays(i - 1); 
                    // The Unix timestamp of the validated day becomes the result Id the client
                    // receives.
                    var dayInMilliseconds = dayToValidation.ToUnixTimestamp();
                    var dayValidation = CalendarDayValidationService.Validate(days, dayToValidation,
                        workScheme, rcpWarningConfiguration, language);

                    // Walidacja czasu pracy.
                    if (!dayValidation.ValidatedSuccessfully)
                    {
                        // Results are keyed by day, so a day reached from two posted dates (for
                        // example D+1 from D and D-1 from D+2) yields one entry, and its Error
                        // holds the last failing message.
                        var validateSchedulesResult = result.FirstOrDefault(c => c.Id == dayInMilliseconds);

                        // Jeżeli nie utowrzono rekordu
                        if (validateSchedulesResult is null)
                        {
                            validateSchedulesResult = new ValidateSchedulesResult
                            {
                                Id = dayInMilliseconds,
                            };
                            result.Add(validateSchedulesResult);
                        }
                        
                        validateSchedulesResult.Error = dayValidation.ErrorMessage;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Pobiera standard godzin pracy do wyliczeń normy godzin pracy.
        /// </summary>
        [HttpGet("working-time-standart")]
        public async Task<WorkTimeStandartResource> GetWorkTimeStandard([FromQuery] UnixTimestamp date,
            [FromQuery] string userId)
        {
            var user = _userCache.FindUser(userId);
            // When the user is not in the cache the scheme is null and Show falls back to false,
            // but the repository call below still runs.
            var workScheme = user?.GetScheme(GuidCompanyId, date.ToDateTime());


            var parsedDate = date.ToDateTime();
            var workSchemeInformation = await _applicationUserRepository.GetUserWorkSchemeInformation(GuidCompanyId,
                userId, parsedDate);

            // Tick totals are converted to milliseconds. Planned comes from
            // CurrentHoursToWorkTicksFromMonth and Standard from PlannedHoursToWorkTicksFromMonth.
            // StartDate and EndDate bound the month that contains the requested date.
            var result = new WorkTimeStandartResource
            {
                Show = workScheme?.AllowChangeScheduleOverLimit ?? false,
                Planned = workSchemeInformation.CurrentHoursToWorkTicksFromMonth.TicksToTimeSpan().TotalMilliseconds,
                Standard = workSchemeInformation.PlannedHoursToWorkTicksFromMonth.TicksToTimeSpan().TotalMilliseconds,
                StartDate = parsedDate.GetFirstDayOfMonth().ToUnixTimestamp(),
                EndDate = parsedDate.GetLastDayOfMonth().ToUnixTimestamp()
            };
            return result;
        }

        [HttpGet("edit-access-options")]
        public async Task<ScheduleDayValidationResponse> EditAccessOptions()
        {
            // The caller's edit options within the company come straight from the repository.
            return await _scheduleRepository.CanEditScheduleOptions(UserId, GuidCompanyId);
        }

        [HttpGet("validate/{day}")]
        public async Task<ScheduleEditOptionsResponse> ScheduleEditOptions(UnixTimestamp day)
        {
            // Wraps the repository's yes-or-no answer for the given day and the caller.
            var canEditSchedule =  await _scheduleRepository.CanEditSchedule(day.ToDateTime(), UserId, GuidCompanyId);
            return new ScheduleEditOptionsResponse {CanEditSchedule = canEditSchedule};
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPut("options/edit")]
        public async Task UpdateScheduleEditOptions([FromBody] ScheduleEditOptionDto options)
        {
            // Saves the company's day tolerance, its flag forbidding edits before the current
            // month, and the roles allowed to edit.
            await _scheduleRepository.UpdateScheduleEditOptions(GuidCompanyId, options.ScheduleEditDayTolerance,
                options.ScheduleEditNotEarlierThanTheCurrentMonth, options.ScheduleEditRoles);
        }
        
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpGet("options/edit")]
        public async Task<ScheduleEditOptionDto> GetScheduleEditOptions()
        {
            return await _scheduleRepository.GetScheduleEditOptions(GuidCompanyId);
        }
        
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPut("options/edit-forward")]
        public async Task<IActionResult> UpdateScheduleEditOptions([FromBody] ScheduleForwardEditOptionDto options)
        {
            try
            {
                // Any repository exception becomes a 400 carrying its message instead of a 500; on
                // success the repository's result is returned.
                var result = await _scheduleRepository.UpdateScheduleForwardEditOptions(GuidCompanyId, options.Day,
                    options.EditNextMonth, options.Roles, options.Id);
                return Ok(result);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }
        
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPut("options/edit-forward/order")]
        public async Task<IActionResult> UpdateScheduleEditOptions([FromBody] List<OrderElement<int>> orderElements)
        {
            try
            {
                 // Applies the posted order to the company's forward-edit rules; any exception
                 // becomes a 400 carrying its message.
                 await _scheduleRepository.UpdateScheduleForwardEditOptionsOrder(GuidCompanyId, orderElements);
                 return Ok();
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }
        
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpGet("options/edit-forward")]
        public async Task<List<ScheduleForwardEditOptionDto>> GetScheduleForwardEditOptions()
        {
            return await _scheduleRepository.GetScheduleForwardEditOptions(GuidCompanyId);
        }
        
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpDelete("options/edit-forward/{id}")]
        public async Task<IActionResult> GetScheduleForwardEditOptions(int id)
        {
            // Deletes the forward-edit rule with this id within the company and returns 200 with
            // no body.
            await _scheduleRepository.DeleteScheduleForwardEditOptions(GuidCompanyId, id);
            return Ok();
        }
    }
}
