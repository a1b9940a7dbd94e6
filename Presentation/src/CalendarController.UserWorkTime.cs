/*
 * Loads the user's schedule for one calendar day and, for companies with an Optima integrator or
 * an Enova integrator on the standard distribution, also reads that day's ERP synchronization
 * status. Event, day and custom schedule names are gathered and translated in one batched lookup
 * into the calling user's preferred language, falling back to the stored names. The translated
 * names and time ranges are then joined into a multi-line tooltip that is returned with the
 * schedule times and colours.
 */
using Application;
using Application.Abstractions;
using Application.CaApplication.WorkTimes.Queries.GetWorkTimesToMerge;
using Application.Controllers.Resources;
using Application.Extensions;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.StringBuilderPools;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Data.ResponseModel;
using FluentValidation;
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers;

public partial class CalendarController : CoreController
{
    /// <summary>
    /// Get work time for user
    /// </summary>
    /// <remarks>
    /// Get all work time information which contains:
    /// <br />Schedule - start and end time of the timetable
    /// <br />Work time hours - number of hours the user has worked
    /// </remarks>
    /// <param name="userId">id of the user</param>
    /// <param name="date">timestamp with date to check</param>
    /// <returns>Schedule and work time information</returns>
    /// <response code="200">Schedule and work time information</response>
    [HttpGet("user/settings/{userId}/{date:long}")]
    public async Task<IActionResult> GetWorkTimeForUser(string userId, UnixTimestamp date)
    {
        // Dropping the time of day gives the midnight value used both for the schedule lookup and
        // for the equality match on CalendarDays.Day.
        var dateTime = date.ToDateTime().Date;

        var schedule = await _scheduleRepository.GetUserSchedule(GuidCompanyId, userId, dateTime, false);
        // Materialized once because the list is read three times: for translation keys, for the
        // tooltip loop and in the response; it stays null when no schedule exists.
        var schedules = schedule?.Schedules.ToList();

        // Stays null for any company outside the integrator condition below, and the response then
        // carries a null SyncStatus.
        ErpSynchronizationStatus? syncStatus = null;
        if (await _context.Companies.AnyAsync(x =>
                (x.IntegratorType == IntegratorType.Optima ||
                 (x.IntegratorType == IntegratorType.Enova && _erpSystemSettings.Distribution == ErpDistribution.Standard)) &&
                x.Id == GuidCompanyId))
            syncStatus = await _context.CalendarDays
                .Where(x => x.Day == dateTime && x.UserId == userId && x.CompanyId == GuidCompanyId)
                .Select(x => x.SynchronizationStatus)
                .FirstOrDefaultAsync();

        // This is the caller, not the userId from the route, so the language follows whoever is
        // viewing; the user is dereferenced only when there is something to translate.
        var currentUser = _cache.Find(UserId);

        // ── Zbierz tokeny do tłumaczenia ──
        var translatableTokens = new List<string>();

        if (!string.IsNullOrWhiteSpace(schedule?.EventName))
            translatableTokens.Add(schedule.EventName);

        if (!string.IsNullOrWhiteSpace(schedule?.DayName))
            translatableTokens.Add(schedule.DayName);

        if (schedules != null)
            translatableTokens.AddRange(schedules.Select(s => s.Name).Where(n => !string.IsNullOrWhiteSpace(n)));

        IReadOnlyDictionary<string, string>? translations = null;

        // With no tokens the repository call is skipped and translations stays null, so every name
        // falls back to its stored value.
        if (translatableTokens.Any())
        {
            // Distinct drops repeated keys, for example when the event name equals the day name.
            translations = await _translateRepository
                .GetTranslationsByLanguageAndKeys(GuidCompanyId, currentUser!.GetPreferredLanguage(), translatableTokens.Distinct());
        }

        // ── Przetłumacz EventName i DayName ──
        var translatedEventName = (schedule?.EventName != null ? translations?.GetValueOrDefault(schedule.EventName) : null)
                                  ?? schedule?.EventName;
        // A name missing from the dictionary keeps its untranslated form, so a partly filled
        // translation table still yields readable text.
        var translatedDayName = (schedule?.DayName != null ? translations?.GetValueOrDefault(schedule.DayName) : null)
                                ?? schedule?.DayName;

        // ── Buduj scheduleSummary z przetłumaczonych customów ──
        using var pooledSummary = StringBuilderPool.Acquire();
        // The pooled wrapper is disposed when the method exits, so the text is read with ToString
        // while the response is built.
        var scheduleSummary = pooledSummary.Builder;

        // With event "Holiday" and day "Monday" the first line is "Holiday", the dot prefix, then
        // "Monday"; an empty event shows only the day, and equal names appear once.
        scheduleSummary.AppendLine(
            string.IsNullOrWhiteSpace(translatedEventName)
                ? translatedDayName
                : translatedEventName == translatedDayName
                    ? translatedEventName
                    : $"{translatedEventName}{Constants.DotPrefix()}{translatedDayName}");

        if (schedules != null)
            foreach (var customSchedule in schedules)
            {
                // Schedule.Name = klucz tłumaczenia
                var translatedScheduleName = (customSchedule.Name != null ? translations?.GetValueOrDefault(customSchedule.Name) : null)
                                             ?? customSchedule.Name;
                // Schedules flagged OnlyWorkTime show just the duration; others show start, end
                // and the duration in parentheses.
                var timeRange = customSchedule.OnlyWorkTime
                    ? $"{customSchedule.WorkTime}"
                    : $"{customSchedule.StartTime} - {customSchedule.EndTime} ({customSchedule.WorkTime})";

                scheduleSummary.AppendLine(
                    $"{translatedScheduleName}{Constants.DotPrefix()}{timeRange}");
            }

        // When no schedule exists, every schedule-derived field is null.
        return Ok(new
        {
            Schedules = schedules,
            StartTime = schedule?.ScheduleStart.ToShortTime(),
            EndTime = schedule?.ScheduleEnd.ToShortTime(),
            WorkTimeHours = schedule?.SumOfTimeHours.ToShortTime(),
            WorkTime = schedule?.SumOfWorkTimeHours.ToShortTime(),
            ScheduleName = translatedEventName,
            ScheduleTypeName = translatedDayName,
            schedule?.BackgroundColor,
            schedule?.FontColor,
            SyncStatus = syncStatus,
            TooltipText = scheduleSummary.ToString()
        });
    }
}
