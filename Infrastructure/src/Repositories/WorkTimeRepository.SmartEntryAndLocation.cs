/*
 * Handles clock-in and clock-out from the web panel, the rounding of entrance and exit times to a
 * worker's schedule, and checks on the position a worker reports. CreateSmart and ExitSmart run in
 * a fixed order: EnsureUserLocationValidated first, then the tolerance check, then RoundHours.
 * After that they only add or change entities in _context, and neither of them, nor Create, saves.
 * A position passes when it lies within the accuracy of a location assigned to the worker or of a
 * pending change-location request, both gathered by GetAvailableCoordinates. Create builds work
 * times for several users at once, and the remaining members raise related or validation requests
 * over stored work times.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Helpers.Exceptions;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Services;
using Application.Core.Solid;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Solid.WorkTimeSchedule;
using Application.DomainExtensions;
using DevExtreme.AspNet.Data;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.WorkTimes;
using Microsoft.EntityFrameworkCore;
using Persistence;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using Microsoft.Extensions.Options;
using System.Threading.Tasks;
using Application.Core.Configuration;
using AutoMapper;
using MediatR;
using System.Linq.Expressions;
using Task = System.Threading.Tasks.Task;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    /// <summary>
    /// Allows an exit only when it lands within the company's tolerance roundings of the scheduled
    /// end (see IsRoundedExit).
    /// </summary>
    public async Task<bool> CanExitSmartTolerance(Guid companyId, string userId, DateTime exitDateTime,
        WorkTimeType type)
        => await IsRoundedExit(companyId, type, exitDateTime, userId);

    /// <summary>
    /// Same check as the exit variant, applied to an entrance time (see IsRoundedEntrance).
    /// </summary>
    public async Task<bool> CanEntranceSmartTolerance(Guid companyId, string userId, DateTime entranceDateTime,
        WorkTimeType type)
        => await IsRoundedEntrance(companyId, type, entranceDateTime, userId);

    /// <summary>
    /// Closes today's open work time at the current minute, or records a standalone exit when none
    /// is open. Location and tolerance are checked before anything is touched, so a failing check
    /// leaves the context unchanged.
    /// </summary>
    public async Task<WorkTime> ExitSmart(Guid companyId, string userId, ExitSmartModel model)
    {
        await EnsureUserLocationValidated(userId, companyId, model.Latitude, model.Longitude);
        // This single value feeds the tolerance check, the stored times and the history. All three
        // therefore agree even if the clock moves on during the awaits.
        var now = DateTime.Now.TruncateSeconds();
        if (!await CanExitSmartTolerance(companyId, userId, now, model.Type))
            throw new ToleranceWorkTimeException(now, userId);

        var today = now.Date;

        // When several entries are open today, the one with the latest start is closed. Older open
        // entries stay open.
        var workTime = await _context.WorkTimes
            .Where(c => c.CompanyId == companyId && c.UserId == userId)
            .Where(c => c.StartDate != null && c.Day == today && c.EndDate == null)
            .OrderByDescending(c => c.StartDate)
            .FirstOrDefaultAsync();

        var originalExitDate = workTime?.EndDate?.TimeOfDay;
        // With no open entry, the exit still gets recorded as a row whose start and end are both
        // now. RoundHours can then move each of them on its own.
        if (workTime == null)
        {
            workTime = new WorkTime
            {
                CompanyId = companyId,
                Day = today,
                StartDate = now,
                EndDate = now,
                TimeType = model.Type,
                UserId = userId,
                Origin = WorkTimeOrigin.PanelWeb,
                LastModified = DateTime.Now
            };

            await _context.WorkTimes.AddAsync(workTime);
        }
        else
        {
            workTime.EndDate = now;
            workTime.LastModified = DateTime.Now;
        }

        // Rounding runs before the history entry is written, so ExitAfter holds the rounded exit
        // rather than the raw one.
        await RoundHours(workTime);

        workTime.ChangeHistories.Add(new WorkTimeChangeHistory
        {
            UserId = userId,
            ExitAfter = workTime.EndDate?.TimeOfDay,
            OriginalExit = originalExitDate
        });

        // The exit position is stored on both paths. A row created here therefore has end
        // coordinates but no start coordinates.
        workTime.EndLatitude = model.Latitude;
        workTime.EndLongitude = model.Longitude;

        return workTime;
    }

    /// <summary>
    /// Moves StartDate and EndDate onto rounded values relative to the day's scheduled start and
    /// end, keeping the raw values in StartDateOriginal and EndDateOriginal. It can be called again
    /// on the same entity, and the result follows the current options and schedule. Callers that
    /// already hold the calendar day can pass it to skip the lookup.
    /// </summary>
    public async Task RoundHours(WorkTime wt, CalendarDay calendarDay = null)
    {
        if (_settingsParadox is { DisableRounds: true } && !string.IsNullOrWhiteSpace(_settingsParadox.PathParadox))
        {
            // Jeśli mamy konto z Paradoksem i na nim ustawione jest zaokrąglenie to nie zaokrąglamy w lanreRexu
            // ZAOKRĄGLENIE DZIEJE SIĘ W PARADOKSIE
            return;
        }

        if (wt.Origin is WorkTimeOrigin.MasterCardImportPR or WorkTimeOrigin.Hik)
        {
            // nie zaokrąglamy godzin przychodząch z kart mobilnych lub z kamery
            return;
        }

        // The day is looked up by the work time's own date, user and company. A day with zero
        // scheduled ticks counts as free.
        calendarDay ??= await _calendarDayService.Get(wt.Day.Date, wt.UserId, wt.CompanyId);
        if (calendarDay == null || calendarDay.ScheduleWorkHoursTicks == 0)
        {
            // jeżeli dzień jest wolny, to nie zaokrąglamy godzin
            return;
        }

        // Rounding starts from the stored original when there is one, so a second call never
        // rounds an already rounded value. For example, with StartDate 8:00 and StartDateOriginal
        // 7:53, the input here is 7:53.
        var entrance = (wt.StartDateOriginal ?? wt.StartDate)?.TimeOfDay;
        if (entrance != null)
        {
            var entranceOptions = await _roundingOptionsProvider.GetOptionsAsync(wt.CompanyId, wt.UserId, wt.Day.Date, ScheduleRoundingType.Entrance);
            // With no entrance options or no scheduled start, the entrance is left exactly as it
            // is, including any original stored earlier.
            if (entranceOptions.Count > 0 && calendarDay.ScheduleStart.HasValue)
            {
                var isModified = false;
                var scheduleStart = calendarDay.ScheduleStart.Value.TimeOfDay;

                // Options are tried in the order the provider returns them. The first one that
                // produces a rounded time wins, and the rest are ignored.
                foreach (var option in entranceOptions)
                {
                    if (Round(scheduleStart, entrance.Value, option.Type, option.Step, out var resultTimeSpan))
                    {
                        // Only the first raw value is kept, so later roundings cannot overwrite
                        // the true entrance with an already rounded one.
                        if (wt.StartDateOriginal is null)
                        {
                            wt.StartDateOriginal = wt.StartDate;
                        }

                        // The calculator returns a time of day, which is added to midnight of Day
                        // to form the new start.
                        wt.StartDate = wt.Day.Date + resultTimeSpan;
                        wt.LastModified = DateTime.Now;

                        isModified = true;
                        break;
                    }
                }

                // If no option applies any more but the entrance was rounded before, the raw time
                // is put back and the original cleared. This undoes roundings that no longer match
                // the settings.
                if (!isModified && wt.StartDateOriginal is not null)
                {
                    wt.StartDate = wt.StartDateOriginal;
                    wt.LastModified = DateTime.Now;
                    wt.StartDateOriginal = null;
                }
            }
        }

        var exit = (wt.EndDateOriginal ?? wt.EndDate)?.TimeOfDay;
        if (exit != null)
        {
            var exitOptions = await _roundingOptionsProvider.GetOptionsAsync(wt.CompanyId, wt.UserId, wt.Day.Date, ScheduleRoundingType.Exit);
            if (exitOptions.Count > 0 && calendarDay.ScheduleEnd.HasValue)
            {
                var isModified = false;
                var scheduleEnd = calendarDay.ScheduleEnd.Value.TimeOfDay;

                foreach (var option in exitOptions)
                {
                    if (Round(scheduleEnd, exit.Value, option.Type, option.Step, out var resultTimeSpan))
                    {
                        if (wt.EndDateOriginal == null)
                            wt.EndDateOriginal = wt.EndDate;

                        // The date comes from EndDate rather than Day, so an exit that falls on a
                        // later date keeps that date after rounding.
                        wt.EndDate = wt.EndDate.Value.Date + resultTimeSpan;
                        wt.LastModified = DateTime.Now;

                        isModified = true;
                        break;
                    }
                }

                // This mirrors the entrance branch: a stale rounding is reverted to the raw exit.
                if (!isModified && wt.EndDateOriginal is not null)
                {
                    wt.EndDate = wt.EndDateOriginal;
                    wt.EndDateOriginal = null;
                    wt.LastModified = DateTime.Now;
                }
            }
        }
    }

    /// <summary>
    /// Opens a new work time at the current minute after the location and tolerance checks. It
    /// returns null, without adding anything, when the conflict manager refuses the event.
    /// </summary>
    public async Task<WorkTime> CreateSmart(Guid companyId, string userId, CreateSmartModel model)
    {
        await EnsureUserLocationValidated(userId, companyId, model.Coordinates?.Latitude, model.Coordinates?.Longitude);
        var now = DateTime.Now.TruncateSeconds();
        if (!await CanEntranceSmartTolerance(companyId, userId, now, model.Type))
        {
            throw new ToleranceWorkTimeException(now, userId);
        }

        // Day comes from DateTime.Today, while the start time comes from now, which was taken just
        // before.
        var day = DateTime.Today;
        var workTime = new WorkTime
        {
            CompanyId = companyId,
            Day = day,
            StartDate = now,
            TimeType = model.Type,
            UserId = userId,
            Origin = WorkTimeOrigin.PanelWeb,
            LastModified = DateTime.Now
        };

        // Rounding happens before the conflict check, so the check sees the rounded start that
        // would be stored.
        await RoundHours(workTime);

        var entry = new CalendarEventConflictModel
        {
            Type = ValidatorType.WorkTime,
            UserId = userId,
            EventStart = day,
            EventEnd = day,
            StartTime = workTime.StartDate
        };

        // The work time has not been added to the context yet, so returning here simply drops it.
        if (!_conflictManager.CanCreateEvent(companyId, entry))
        {
            return null;
        }

        // The history keeps the rounded entrance together with the raw one. OriginalEntrance stays
        // null when no rounding was applied.
        workTime.ChangeHistories.Add(new WorkTimeChangeHistory
        {
            UserId = userId,
            EntranceAfter = workTime.StartDate?.TimeOfDay,
            OriginalEntrance = workTime.StartDateOriginal?.TimeOfDay
        });

        await _context.WorkTimes.AddAsync(workTime);
        return workTime;
    }

    /// <summary>
    /// Returns null both when the company has no work-time configuration and when the configuration
    /// has no change-location request type set.
    /// </summary>
    public async Task<int?> GetChangeLocationApplicationId(Guid companyId)
    {
        return await _context.WorkTimeConfigurations
            .Where(c => c.CompanyId == companyId)
            .Select(c => c.ChangeLocationApplicationId).FirstOrDefaultAsync();
    }

    /// <summary>
    /// Reports where today's earliest entry was clocked from, and whether that point matches the
    /// worker's first accepted remote-work request for today. The work is synchronous; the result
    /// is only wrapped in a completed task.
    /// </summary>
    public Task<WorkTimeStartLocationResource> GetWorkTimeStartLocation(Guid companyId, string userId)
    {
        var now = DateTime.Now;
        var day = DateTime.Today;

        var remoteWorkUserApplication = GetFirstRemoteWorkApplicationForDay(userId, day);
        var remoteWorkAddress = remoteWorkUserApplication?.RemoteWorkAddress;

        // Entries come from the work-time cache for today. Those without an entrance are ignored,
        // and the earliest entrance is used.
        var workTime = _workTimeCache.GetCache().GetForOneDay(companyId, now, userId)
            .Where(w => w.Entrance.HasValue)
            .OrderBy(w => w.Entrance)
            .FirstOrDefault();

        // Without an entry or its start position, only the remote-work address is returned and the
        // match flag is false.
        if (workTime == null || workTime.StartLatitude == null || workTime.StartLongitude == null)
        {
            return Task.FromResult(new WorkTimeStartLocationResource
            {
                RemoteWorkAddress = remoteWorkAddress,
                IsLocationMatchedWithRemoteWorkApplication = false
            });
        }
        
        var isLocationMatched = false;
        // The match is computed only when the request carries coordinates. Otherwise it stays
        // false.
        if (remoteWorkUserApplication is
            { Latitude: not null, Longitude: not null } userApplication)
        {
            var userLocationCoordinates = new Coordinates(workTime.StartLatitude.Value, workTime.StartLongitude.Value, 0);
            var applicationLocationCoordinates =
                new Coordinates(userApplication.Latitude.Value, userApplication.Longitude.Value, 0);

            // The distance is multiplied by 1000 and compared with the Accuracy of the request's
            // coordinates, which is the same comparison ValidateUserLocation uses.
            var applicationDistance = userLocationCoordinates.DistanceTo(applicationLocationCoordinates) * 1000;
            isLocationMatched = applicationDistance <= applicationLocationCoordinates.Accuracy;
        }

        return Task.FromResult(new WorkTimeStartLocationResource
        {
            Latitude = workTime.StartLatitude,
            Longitude = workTime.StartLongitude,
            RemoteWorkAddress = remoteWorkAddress,
            IsLocationMatchedWithRemoteWorkApplication = isLocationMatched
        });
    }

    /// <summary>
    /// Gives the address of the worker's first accepted remote-work request for today, or null when
    /// there is none.
    /// </summary>
    public string GetRemoteWorkAddressForToday(string userId)
    {
        var day = DateTime.Today;

        var remoteWorkUserApplication = GetFirstRemoteWorkApplicationForDay(userId, day);

        return remoteWorkUserApplication?.RemoteWorkAddress;
    }

    /// <summary>
    /// Collects the positions from this worker's change-location requests that are neither rejected
    /// nor accepted and that carry coordinates.
    /// </summary>
    public async Task<List<Coordinates>> GetNotAcceptedCoordinates(string userId, Guid companyId)
    {
        var applicationId = await GetChangeLocationApplicationId(companyId);

        // When the company has no change-location request type configured, no request can match,
        // so the result is empty.
        if (applicationId is null)
        {
            return [];
        }

        return _userApplicationCache
            .Where(application => application.ApplicationId == applicationId)
            .Where(c => c.OwnerId == userId)
            .RemoveRejected()
            .RemoveAccepted()
            .HasCoordinates()
            .Select(c => new Coordinates(c.Latitude.Value, c.Longitude.Value, 0))
            .ToList();
    }

    /// <summary>
    /// Picks among today's accepted requests of this owner that have an address and both
    /// coordinates. They are ordered by StartTime when the request has a time and by StartDate
    /// otherwise, and the earliest is taken.
    /// </summary>
    private UserApplicationCacheModel? GetFirstRemoteWorkApplicationForDay(string userId, DateTime date)
    {
        return _userApplicationCache.GetCache()
            .GetBetweenDates(date, date)
            .Where(c => c.OwnerId == userId)
            .RemoveNotAccepted()
            .Where(c => !string.IsNullOrWhiteSpace(c.RemoteWorkAddress))
            .Where(c => c.Latitude.HasValue && c.Longitude.HasValue)
            .OrderBy(c => c.HasTime() ? c.StartTime : c.StartDate)
            .FirstOrDefault();
    }

    public async Task<List<Coordinates>> GetAvailableCoordinates(string userId, Guid companyId)
    {
        // A location assigned to the worker has no accuracy of its own; it is taken as 500 m.
        var coordinates = (await _context.ApplicationUserLocations
                .Where(c => c.UserId == userId && c.CompanyId == companyId)
                .ToArrayAsync()
            ).Select(c => new Coordinates(c.Latitude, c.Longitude, 500))
            .ToList();

        // Assigned locations come first, followed by the pending change-location positions.
        return coordinates.Concat(await GetNotAcceptedCoordinates(userId, companyId)).ToList();
    }

    /// <summary>
    /// Admins, and users for whom the location-check role does not apply, always pass. Anyone else
    /// must send both coordinates. The point passes if it lies within the Accuracy of any available
    /// location. For example, a point 0.3 from an assigned location gives 300, which is within that
    /// location's 500, so the result is Ok.
    /// </summary>
    public async Task<LocationValidationStatus> ValidateUserLocation(string userId, Guid companyId, double? latitude,
        double? longitude)
    {
        var user = _cache.Find(userId);
        if (user.IsAdmin())
        {
            return LocationValidationStatus.Ok;
        }

        if (!user.InRole(companyId, _cache, AuthRoles.CanCalendarWorkTimeCheckLocation, true))
        {
            return LocationValidationStatus.Ok;
        }

        if (!latitude.HasValue || !longitude.HasValue)
        {
            return LocationValidationStatus.CoordinatesRequired;
        }

        var userCoordinate = new Coordinates(latitude.Value, longitude.Value, 0);

        var availableCoordinates = await GetAvailableCoordinates(userId, companyId);

        // The loop stops at the first location that matches, so the order of the list does not
        // affect the result.
        foreach (var coordinates in availableCoordinates)
        {
            var distance = userCoordinate.DistanceTo(coordinates) * 1000; //m
            if (distance <= coordinates.Accuracy)
            {
                return LocationValidationStatus.Ok;
            }
        }

        return LocationValidationStatus.NotAllowed;
    }

    /// <summary>
    /// Turns a failed validation into an exception. An Ok result falls through the switch and the
    /// method returns normally.
    /// </summary>
    public async Task EnsureUserLocationValidated(string userId, Guid companyId, double? latitude, double? longitude)
    {
        var validationResult = await ValidateUserLocation(userId, companyId, latitude, longitude);
        switch (validationResult)
        {
            case LocationValidationStatus.CoordinatesRequired:
                throw new CoordinatesAreRequiredException(userId);
            case LocationValidationStatus.NotAllowed:
                // The Value reads here are safe because NotAllowed is returned only after
                // both coordinates were confirmed present.
                throw new LocationNotAllowedException(new Coordinates(latitude.Value, longitude.Value, 0), userId);
        }
    }

    /// <summary>
    /// Builds one work time per listed user from the same date, times, position and schedule
    /// elements. The whole batch is added to the context only if every user passes the conflict
    /// check.
    /// </summary>
    public async Task<List<WorkTime>> Create(WorkTimeCreateViewModel model, Guid companyId, string userId)
    {
        // At least one of entrance or exit must be given, and at least one user must be listed.
        if (!model.Entrance.HasValue && !model.Exit.HasValue)
        {
            throw new NoNullAllowedException();
        }

        if (model.UserIds.Count == 0)
        {
            throw new NoNullAllowedException();
        }

        var timeValidatingComponentId = await _workTimeScheduleDxManager.GetTimeValidatingComponentId(companyId);
        var workTimes = new List<WorkTime>();


        foreach (var workTimeUserId in model.UserIds)
        {
            // Only the acting user's own entry is checked against their position; entries created
            // for other users skip this check.
            if (workTimeUserId == userId)
            {
                await EnsureUserLocationValidated(workTimeUserId, companyId, model.Latitude, model.Longitude);
            }

            DateTime? entrance = model.Entrance?.ToDateTime();
            DateTime? exit = model.Exit?.ToDateTime();
            var day = model.Date.ToDateTime();

            // Users are skipped when there is no entrance. A model with only an exit therefore
            // passes the first check but produces an empty list.
            if (entrance == null)
            {
                continue;
            }

            // A conflict for any user returns null before AddRangeAsync, so work times built for
            // earlier users are dropped as well.
            if (!_conflictManager.CanCreateEvent(companyId, new CalendarEventConflictModel
            {
                Type = ValidatorType.WorkTime,
                UserId = workTimeUserId,
                EventStart = day,
                EventEnd = day,
                StartTime = entrance.Value,
                EndTime = exit,
            }))
            {
                return null;
            }


            var workTime = new WorkTime
            {
                CompanyId = companyId,
                UserId = workTimeUserId,
                TimeType = model.TimeType,
                Day = day.Date,
                StartDate = entrance,
                EndDate = exit,
                StartLatitude = model.Latitude,
                StartLongitude = model.Longitude,
                LastModified = DateTime.Now
            };

            // Schedule elements are attached only when the company has a time-validating
            // component.
            if (timeValidatingComponentId != null)
                _workTimeScheduleRepository.AssignScheduleToWorkTime(workTime, model.WorkTimeScheduleElements,
                    timeValidatingComponentId.Value);

            // The end position is set only when an exit is given. Both ends then share the model's
            // single position.
            if (exit != null)
            {
                workTime.EndLatitude = model.Latitude;
                workTime.EndLongitude = model.Longitude;
            }

            workTime.ChangeHistories.Add(new WorkTimeChangeHistory
            {
                UserId = userId,
                EntranceAfter = entrance.Value.TimeOfDay,
                ExitAfter = exit?.TimeOfDay
            });
            workTimes.Add(workTime);
        }

        // Nothing is added until the loop finishes, which is what makes a failure inside the loop
        // leave the context untouched.
        await _context.WorkTimes.AddRangeAsync(workTimes);
        return workTimes;
    }


    /// <summary>
    /// A null work time is ignored; otherwise the call goes to the list overload with tracking left
    /// on.
    /// </summary>
    public async Task CreateRelatedApplications(WorkTime workTime)
    {
        if (workTime == null)
        {
            return;
        }

        await CreateRelatedApplications(new List<WorkTime> { workTime });
    }

    /// <summary>
    /// Reloads every work time changed since the given date, untracked, and processes each
    /// company's share separately.
    /// </summary>
    public async Task CreateRelatedApplications(DateTime modifiedDate)
    {
        var workTimes = await _cacheManager.WorkTimeCache.GetQueryDomain(_context)
            .Where(c => c.LastModified >= modifiedDate)
            .AsNoTracking()
            .ToListAsync();

        var companyIds = workTimes.Select(c => c.CompanyId).Distinct().ToList();

        foreach (var companyId in companyIds)
        {
            var companyWorkTimes = workTimes.Where(c => c.CompanyId == companyId).ToList();
            // The rows were loaded with AsNoTracking, and this call passes trackEntry as false.
            await CreateRelatedApplications(companyWorkTimes, false);
        }
    }

    /// <summary>
    /// Runs the validator over a window that starts six days back, and always returns 0.
    /// </summary>
    public async Task<int> ValidateAbsenceTask()
    {
        var startDate = DateTime.Now.AddDays(-6);

        await CreateWorkTimeValidationApplications(startFrom: startDate);

        return 0;
    }

    /// <summary>
    /// Creates the work-time validator requests (see WorkTimeValidator).
    /// </summary>
    public async Task CreateWorkTimeValidationApplications(DateTime? startFrom = null)
        => await WorkTimeValidator(startFrom);

    /// <summary>
    /// Finds early-exit requests that overlap the period from now until the same time tomorrow. It
    /// then looks up work times of type ExitBeforeEnd that span the current moment for the owners
    /// of those requests.
    /// </summary>
    public async Task ValidateEarlyExitTask()
    {
        var now = DateTime.Now;
        var tomorrow = DateTime.Now.AddDays(1);

        // A request counts only when its request type equals the EarlyExitApplicationId in its own
        // company's work-time configuration.
        var applications = await _context.UserApplications.AsNoTracking()
            .Where(c => c.StartDate <= tomorrow && (c.EndDate == null || c.EndDate >= now))
            .Where(c => _context.WorkTimeConfigurations.Any(w => w.CompanyId == c.CompanyId && w.EarlyExitApplicationId == c.ApplicationId))
            .Select(c => new
            {
                c.CompanyId,
                PersonId = c.OwnerId,
                c.StartDate,
                c.StartTime,
                c.EndDate,
                c.EndTime
            })
            .ToListAsync();

        var userIds = applications.Select(c => c.PersonId).Distinct().ToList();
        // Rows whose EndDate is null fail the comparison with now, so the selected Value reads
        // only ever see rows that have both dates.
        var workTimes = await _context.WorkTimes.AsNoTracking()
            .Where(c => c.StartDate <= now && c.EndDate >= now)
            .Where(c => c.TimeType == WorkTimeType.ExitBeforeEnd)
            .Where(c => userIds.Contains(c.UserId))
            .Select(c => new { c.UserId, Start = c.StartDate.Value, End = c.EndDate.Value })
            .ToListAsync();
    }

    /// <summary>
    /// Raises the requests the company's work-time configuration asks for (see CreateSuperiorApplication).
    /// </summary>
    public async Task CreateRelatedApplications(List<WorkTime> workTimes, bool trackEntry = true)
        => await CreateSuperiorApplication(workTimes, trackEntry);

    /// <summary>
    /// The out value is meaningful only when this returns true; RoundHours discards it otherwise.
    /// </summary>
    private bool Round(TimeSpan schedule, TimeSpan time, WorkTimeRounding rounding, int step, out TimeSpan roundedTime)
    {
        return WorkTimeRoundingCalculator.TryRound(schedule, time, rounding, step, out roundedTime);
    }
}
