// Left out of the build: members of the first commit's CalendarController.cs written against a model this program
// doesn't have (types, sets and services no file declares); the built pieces implement what they did
// with the present model. See the README's list of files left out.
using System.Text.Json;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Application.Controllers.Resources;
using Application.CaApplication.CalendarConfigurations.Queries;
using Application.CaApplication.CalendarConfigurations.Commands;
using Application.CaApplication.CalendarConfigurations;
using Application.CaApplication.Calendar.Commands;
using Application.CaApplication.Calendar.Queries;
using Application.Core;
using Application.Core.Container;
using Application.Abstractions;
using Application.Core.Exceptions;
using Application.Signalr;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Overtimes;
using Application.Core.Repositories;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Extensions;
using Application.Core.Models.Dto;
using Application.CaApplication.Overtimes;
using Application.CaApplication.Overtimes.Commands;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Application.Services.FileStorage;
using Application.Core.Helpers;
using Application.Extensions;
using Application;
using Domain.CalendarConfigurations;

namespace Presentation.Controllers
{
public partial class CalendarController
{

    #endregion

    /// <summary>
    /// Returns one user's calendar month with company and user events, the user's applications, the
    /// month's module settings and translations. The month is the one that contains the given
    /// timestamp, read in UTC.
    /// </summary>
    [Authorize(Policy = "40")]
    [HttpGet("schedule/{userId}/{date}")]
    public async Task<IActionResult> GetUserSchedule(string userId, UnixTimestamp date)
    {

        var user = await _calendarRepository.FindUser(userId);

        // Year and month come from the UTC value, so a timestamp near midnight can pick a
        // different month than local time would.
        var t = date.AsUtc;
        var currentYear = t.Year;
        var currentMonth = t.Month;

        // Only the id and display name are put into the response, under "user".
        var calendarUser = new
        {
            user.Id,
            user.DisplayName
        };

        var calendarUserId = calendarUser.Id;

        List<CalendarDay> calendarDays = await _calendarRepository.GetDaysInMonthForUser(calendarUserId, currentYear, currentMonth);

        await UpdateUserSchedulesIfNeeded(calendarDays, user, currentYear, currentMonth);

        // The month is served only when there is one calendar day per day of the month. For
        // example, 30 days loaded for a 31-day month returns an empty 200 OK.
        if (calendarDays.Count != DateTime.DaysInMonth(currentYear, currentMonth))
        {
            return Ok();
        }

        var (companyEvents, specialCompanyEvents) = await _calendarRepository.GetCompanyEvents(currentYear, currentMonth);

        var (userEvents, specialUserEvents, userEventTimes) = await _calendarRepository.GetUserEvents(calendarUserId, currentYear, currentMonth);

        var userApplications = await _calendarRepository.GetUserApplications(calendarUserId, currentYear, currentMonth);

        // Months are not zero-padded in the key, so March gives "-3". If nothing is cached under
        // the key, calendarModuleSettings is sent as null; this action does not load or store it.
        var key = $"calendar.{currentYear}-{currentMonth}";
        _memoryCache.TryGetValue(key, out CalendarModuleSettings? calendarModuleSettings);

        // Keys from the days, applications, company events and user events are collected into one
        // set. The special events and userEventTimes are not scanned.
        var translationKeys = calendarDays.GetTranslationKeys();
        userApplications.GetTranslationKeys(translationKeys);
        companyEvents.GetTranslationKeys(translationKeys);
        userEvents.GetTranslationKeys(translationKeys);

        IReadOnlyDictionary<string, string>? translations = null;

        // Translations are looked up only when some key was found, in the company's table for the
        // user's preferred language. Otherwise null is passed both to the DTOs and in the
        // response.
        if (translationKeys.Any())
        {
            var preferredLanguage = user.GetPreferredLanguage();
            translations = await _translateRepository.GetTranslationsByLanguageAndKeys(GuidCompanyId, preferredLanguage, translationKeys.ToList());
        }

        // Select is lazy, so the DTOs are built when the response is serialized.
        var calendarDayDtos = calendarDays.Select(d => new CalendarDayDto(d, user.DisplayName, translations));
        return Ok(new
        {
            user = calendarUser,
            currentYear,
            currentMonth,
            calendarModuleSettings = calendarModuleSettings,
            calendarDayList = calendarDayDtos,
            userApplications,
            companyEvents,
            userEvents,
            specialCompanyEvents,
            specialUserEvents,
            userEventTimes,
            translations
        });
    }

}
}
