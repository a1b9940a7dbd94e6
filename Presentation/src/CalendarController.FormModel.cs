/*
 * Builds the model for the work-time entry form in four stages. It resolves whose record is being
 * shown, sets default entrance, exit and slider times, lays the day's schedule over those
 * defaults, and then lays any existing record's times over the result. Each stage can overwrite
 * times set by an earlier one, so record values take precedence over schedule values, and schedule
 * values over the defaults. Permission checks for the signed-in user run last and set the create,
 * save, delete and close-row flags.
 */
using Application;
using Application.Common.Caching;
using Application.Controllers.Resources;
using Application.Core.Container;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Extensions;
using Application.Security;
using Application.Service;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Data.ResponseModel;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using Domain.Logic.Extensions;
using Domain.Service.Validators;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.RateLimiting;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using System.Transactions;

namespace Presentation.Controllers
{
    public partial class CalendarController : CoreController
    {
        /// <summary>
        /// Counts requests per user id rather than per IP address, with up to 1500 requests per
        /// 60-unit period, in a bucket shared under the custom key.
        /// </summary>
        [RateLimit(PermitLimit = 1500, Period = 60, ByIp = false, ByUserId = true, CustomKey = "CalendarFormModel")]
        [HttpGet("FormModel")]
        public async Task<IActionResult> FormModel(WorkTimeFormParam param)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState);

            var companyId = GuidCompanyId;
            WorkTimeCacheModel workTime = null;

            // A record from another company, or one that is missing from the cache, returns 404.
            // Another user's record also returns 404 unless the caller holds admin view or one of
            // the worker create, edit or remove rights, so that case looks the same as a missing
            // record.
            if (param.WorkTimeId.HasValue)
            {
                workTime = _workTimeCache.Find(param.WorkTimeId.Value);
                if (workTime == null || workTime.CompanyId != companyId || (workTime.UserId != UserId &&
                    !(HasAdminView() || CanCalendarWorkTimeWorkersEdit() || CanCalendarWorkTimeWorkersRemove() || CanCalendarWorkTimeWorkersCreate())))
                    return NotFound();
                // The requested user is replaced by the record's owner, so the user lookup and
                // every later check use the owner.
                param.UserId = workTime.UserId;
            }

            var defaultWorkTimeType = Domain.WorkTimeType.Default;
            // A null UserId means the form is for the signed-in user.
            var appUser = _cache.Find(param.UserId ?? UserId);

            if (workTime == null)
            {
                // canCreate holds only when the signed-in user creates an entry for another user
                // with the worker-create right. Only then is the company flag read, and a set flag
                // makes the signed-in user decide the default time type instead of the target
                // user.
                var canCreate =
                    param.UserId != null &&
                    param.UserId != UserId &&
                     CanCalendarWorkTimeWorkersCreate();

                var forceDefaultWorkTimeType = canCreate && await _context.Companies.Where(c => c.Id == GuidCompanyId)
                    .Select(c => c.ForceDefaultWorkTimeType).FirstAsync();
                defaultWorkTimeType = await _applicationUserRepository.GetDefaultWorkTimeTypeAsync(
                    GuidCompanyId,
                    param.UserId,
                    forceDefaultWorkTimeType ? UserId : param.UserId);
            }

            var currentTimeType = DateTime.Now;
            var loginUserId = UserId;

            // The date comes from the record, then from the parameter, then defaults to today, and
            // a future date is clamped to today.
            var date = workTime?.Date.Date ?? param.Date?.ToDateTime().Date ?? DateTime.Today;

            if (date > DateTime.Today)
                date = DateTime.Today;
            
            // On the current day the default time is now. On any other day it is noon: for a past
            // date, entrance is 12:00, exit is 20:00 and the slider spans 12:00 to 20:00.
            var isCurrDate = currentTimeType.DayOfYear == date.DayOfYear;
            var defTime = isCurrDate ? currentTimeType.TimeOfDay : TimeSpan.FromHours(12);

            var defaultTime = date.Add(defTime);

            // OnlyEntrance starts true. DisplayName is filled only when the form is for someone
            // else, and location is fetched and validated only for the signed-in user's own form.
            var result = new WorkTimeFormModel
            {
                OnlyEntrance = true,
                DisplayName = loginUserId != appUser.Id ? appUser.DisplayName : string.Empty,
                ShowMap = appUser.CanCalendarWorkTimeGetPosition(CompanyId, _cache),
                GetLocation = loginUserId == appUser.Id,
                UserId = appUser.Id,
                SynchronizedWithErp = workTime?.SynchronizedWithErp ?? false,
                TimeType = defaultWorkTimeType,
                ValidateLocation = loginUserId == appUser.Id && appUser.InRole(companyId, _cache, "28c")
            };

            // Merge conflicts are looked up only for an existing record.
            if (param.WorkTimeId.HasValue)
                result.Conflicts = await Mediator.Send(
                    new Application.CaApplication.WorkTimes.Queries.GetWorkTimesToMerge.GetWorkTimesToMergeQuery(
                        param.WorkTimeId.Value));

            // A prompt to create a new location is offered only when a location application exists
            // and the user has no coordinates, either accepted or awaiting acceptance.
            if (result.ValidateLocation)
            {
                var locs = await _GetAvailableLocations(); 
                
                if (locs.CreateCoordinatesApplicationId != null && locs.Coordinates.Count == 0 && locs.NotAcceptedCoordinates.Count == 0)
                    result.DialogNewLocation = locs.CreateCoordinatesApplicationId.Value;
            }

            result.SetEntrance(defaultTime);
            result.SetExit(defaultTime.AddHours(8));
            // On the current day the slider starts and ends at now. On other days it covers the
            // eight-hour default.
            result.SetSliderOptions(defaultTime, isCurrDate ? defaultTime : defaultTime.AddHours(8));
            // day can be null. Translations are loaded only when the day has keys, and in the
            // user's preferred language.
            CalendarDay day = await _calendarDayService.Get(date, appUser.Id, GuidCompanyId);
            Dictionary<string, string> translations = null;

            if (day is not null)
            {
                var translationKeys = new[] { day }.GetTranslationKeys();

                if (translationKeys.Any())
                    translations = await _translateRepository.GetTranslationsByLanguageAndKeys(
                        companyId,
                        appUser.GetPreferredLanguage(),
                        translationKeys);
            }

            result.SetSchedule(day, appUser.DisplayName, translations);

            // An overnight schedule, such as 22:00 to 06:00, gets one day added to its end so the
            // slider spans the night. The timestamps sent to the client keep the unadjusted
            // values.
            if (day?.ScheduleStart != null && day?.ScheduleEnd != null)
            {
                var scheduleStart = day.ScheduleStart.Value;
                var scheduleEnd = day.ScheduleEnd.Value;
                if (scheduleEnd <= scheduleStart)
                    scheduleEnd = scheduleEnd.AddDays(1);
                result.ScheduleStart = day.ScheduleStart.Value.ToUnixTimestamp();
                result.ScheduleEnd = day.ScheduleEnd.Value.ToUnixTimestamp();
                result.SetSliderOptions(scheduleStart, scheduleEnd);

                // Once the schedule has ended, a past day fills the whole schedule as entrance and
                // exit and allows an exit. On the current day, entrance, exit and slider all
                // collapse to now.
                if (currentTimeType > scheduleEnd)
                {
                    if (!isCurrDate)
                    {
                        result.OnlyEntrance = false;
                        result.SetEntrance(scheduleStart);
                        result.SetExit(scheduleEnd);
                    }
                    else
                    {
                        result.SetEntrance(currentTimeType);
                        result.SetExit(currentTimeType);
                        result.SetSliderOptions(currentTimeType, currentTimeType);
                    }
                }
            }

            // An existing record overrides everything above it, and OnlyEntrance is reset to true.
            if (workTime != null)
            {
                result.OnlyEntrance = true;
                if (workTime.Entrance.HasValue)
                {
                    result.SetEntrance(workTime.Entrance.Value);

                    // The exit falls back to entrance plus eight hours, or entrance plus the
                    // scheduled hours when the schedule has positive work ticks, for example 7.5
                    // hours. A recorded exit always wins over both.
                    DateTime exit = workTime.Entrance.Value.AddHours(8);

                    if (day?.ScheduleEnd != null && day?.ScheduleStart != null && day.ScheduleWorkHoursTicks > 0)
                        exit = workTime.Entrance.Value.AddHours(day.ScheduleWorkHoursTicks.TicksToTimeSpan().TotalHours);
                    
                    if (workTime.Exit != null)
                        exit = workTime.Exit.Value;
                    
                    result.SetExit(exit);
                    result.SetSliderOptions(workTime.Entrance.Value, exit);
                }

                // An open record on today's date has its exit pulled back to now when the default
                // exit lies later than now.
                if (workTime.Exit.HasValue)
                {
                    result.OnlyEntrance = false;
                }
                else if (date.Date == DateTime.Today)
                {
                    if (currentTimeType < result.Exit.ToDateTime())
                    {
                        result.SetExit(currentTimeType);
                        result.SetSliderOptions(currentTimeType, currentTimeType);
                    }
                }

                // A closed record has its slider span exactly from its entrance to its exit.
                if (workTime.Entrance.HasValue && workTime.Exit.HasValue)
                {
                    result.SetSliderOptions(
                        workTime.Entrance.Value,
                        workTime.Exit.Value
                    );
                }

                result.StartLatitude = workTime.StartLatitude;
                result.StartLongitude = workTime.StartLongitude;

                result.EndLatitude = workTime.EndLatitude;
                result.EndLongitude = workTime.EndLongitude;

                result.TimeType = workTime.TimeType;

                result.StartDeviceId = workTime.StartDeviceId;
                result.StartDeviceName = workTime.StartDeviceName;
                result.EndDeviceId = workTime.EndDeviceId;
                result.EndDeviceName = workTime.EndDeviceName;

                // Change history is sorted newest first by id. Cached applications linked to this
                // record are appended after it, so they appear at the end and are not sorted.
                result.Changelog = workTime.ChangeHistories
                    .OrderByDescending(o => o.Id).Select(s => new WorkTimeChangelog
                    {
                        AuthorName = s.AuthorName,
                        CreatedFormat = s.CreatedFormat,
                        StartDateFormat = s.StartDateFormat,
                        EndDateFormat = s.EndDateFormat,
                        WorkHoursTotalFormat = s.WorkHoursTotalFormat,
                        ApplicationFormat = s.ApplicationFormat,
                        TimeType = s.TimeType,
                        Note = s.Note,
                        NumApproved = s.NumApproved,
                        NumRequired = s.NumRequired,
                        DeviceInfo = new WorkTimeDevice
                        {
                            StartLatitude = s.StartLatitude,
                            StartLongitude = s.StartLongitude,
                            EndLatitude = s.EndLatitude,
                            EndLongitude = s.EndLongitude,
                            StartDeviceId = s.StartDeviceId,
                            StartDeviceName = s.StartDeviceName,
                            EndDeviceId = s.EndDeviceId,
                            EndDeviceName = s.EndDeviceName
                        }
                    }).ToList();

                _userApplicationCache.Where(w => w.CompanyId == appUser.CompanyId && w.UserId == appUser.Id && w.WorkTimeId == workTime.Id)
                    .ToList()
                    .ForEach(x =>
                    {
                        result.Changelog.Add(new WorkTimeChangelog
                        {
                            AuthorName = appUser.DisplayName,
                            CreatedFormat = x.CreatedOn.ToString("d MMMM yyyy HH:mm"),
                            StartDateFormat = x.CreatedOn.ToString("d MMMM yyyy HH:mm"),
                            ApplicationFormat = "#{0}".Format(x.Id)
                        });
                    });
            }

            // Create appears only for a new entry. Save depends on whether the record belongs to
            // the signed-in user and on the matching own or worker edit right.
            result.CreateButton = param.WorkTimeId == null && CanCalendarWorkTimeCreate();
            result.SaveButton = param.WorkTimeId != null &&
                                ((workTime?.UserId == loginUserId && CanCalendarWorkTimeEdit()) ||
                                 (workTime?.UserId != loginUserId && CanCalendarWorkTimeWorkersEdit()));
            
            var canDeleteRcp = false;
            // Delete additionally requires the repository to allow removing the owner's entries
            // for this caller.
            if (workTime != null)
                canDeleteRcp = _calendarRepository.CanRemoveUserRcp(UserId, workTime.UserId, companyId);
            
            result.DeleteButton = param.WorkTimeId != null && canDeleteRcp && ((workTime?.UserId == loginUserId && CanCalendarWorkTimeRemove()) ||
                                                                               (workTime?.UserId != loginUserId && CanCalendarWorkTimeWorkersRemove()));
            
            // CloseRow offers closing the signed-in user's own open record when saving is not
            // allowed but the user holds the create right.
            result.CloseRow = !result.SaveButton && CanCalendarWorkTimeCreate() && workTime != null && workTime.Exit == null && workTime.UserId == loginUserId;
            result.CanWorkTimeSchedule =
                appUser.CanCalendarWorkTimeSchedule(companyId.ToString(), _cache);
            return Ok(result);
        }
    }
}
