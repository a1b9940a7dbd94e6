/*
 * Imports employees' daily working hours from an external time-recording feed into the company's
 * WorkTime rows, and reports per-day worked versus scheduled time for a user. The multiple-record
 * import groups each employee's hours by day and replaces a whole day's rows when the feed is
 * newer. The single-record import keeps one row per day and edits it in place. Both imports load
 * the company's work times into memory, resolve employees through the user cache, stage changes in
 * the EF change tracker, and collect the deleted ids before saving through the unit of work, so
 * those ids can then be evicted from the work-time cache.
 */
using System.Security.Claims;
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Helpers;
using Domain.WorkTimes;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    /// <summary>
    /// Each day's records are handled as one unit. A delete-marker record clears the day. Otherwise
    /// the day is rebuilt from the feed when it has no rows, or when the feed's earliest
    /// LastModified is later than the database's earliest LastModified.
    /// </summary>
    public async Task<Result> ImportDayMultipleRcpAsync(Guid companyId,
        List<TransportRcpModel> models, CancellationToken cancellationToken = default)
    {
        try
        {
            var now = DateTime.Now;
            // When TryMinMax yields no interval, the import returns a failure before any query
            // runs or any change is staged.
            if (!models
                    .SelectMany(x => x.WorkingHours)
                    .Select(x => x.Date)
                    .TryMinMax(out var interval))
            {
                return Result.Failure("Nothing to import");
            }

            // One query covers the whole min..max date span of the feed. Per-user and per-day
            // filtering below then works on this in-memory list, with no further queries.
            var companyWorktimes = await _context.WorkTimes
                .Where(x =>
                    x.CompanyId == companyId &&
                    x.Day.Date >= interval.Item1.ToDateTime(TimeOnly.MinValue) &&
                    x.Day.Date <= interval.Item2.ToDateTime(TimeOnly.MinValue))
                .ToListAsync(cancellationToken);

            foreach (var model in models)
            {
                // Employees missing from the cache are logged and skipped. Disabled users are
                // skipped silently, so their rows are left untouched.
                var applicationUser = _cache.TryFind(model.EmployeeId, companyId);

                if (applicationUser is null)
                {
                    _logger.LogWarning("User with employeeId: {EmployeeId} is not found", model.EmployeeId);
                    continue;
                }

                if (applicationUser.Disabled(companyId))
                {
                    continue;
                }

                var userId = _cache.TryFind(model.EmployeeId, companyId)!.Id;

                var userWorkTimes = companyWorktimes
                    .Where(w => w.UserId == userId)
                    .ToList();

                // The key is midnight of the record's date, which matches how Day is stored and
                // compared.
                foreach (var workingHours in model.WorkingHours.GroupBy(w => w.Date.ToDateTime(TimeOnly.MinValue)))
                {
                    var date = workingHours.Key;
                    var list = workingHours.ToList();
                    var workTimes = userWorkTimes
                        .Where(w => w.Day.Date == date)
                        .ToList();

                    // Both sides use the earliest LastModified of their set, and an empty set
                    // gives DateTime.MinValue. For example, database rows last modified at 08:00
                    // and feed records at 09:00 give 08:00 < 09:00, so the day is replaced.
                    var dbLastModified = workTimes.Count > 0
                        ? workTimes.MinBy(w => w.LastModified)!.LastModified ?? DateTime.MinValue
                        : DateTime.MinValue;

                    var erpLastModified = list.Count > 0
                        ? list.MinBy(w => w.LastModified)!.LastModified ?? DateTime.MinValue
                        : DateTime.MinValue;

                    // A record with From, To and LastModified all null marks the day for deletion.
                    // Its existing rows are removed, and no rows are created, even if other
                    // records for that day carry hours.
                    if (list.Count > 0 &&
                        list.Any(w =>
                            w.From == null &&
                            w.To == null &&
                            w.LastModified == null))
                    {
                        _context.WorkTimes.RemoveRange(workTimes);
                        continue;
                    }

                    // && binds tighter than ||, so a day is rebuilt either when it has no rows and
                    // the feed has records, or when it has rows and the feed is strictly newer.
                    // Equal timestamps keep the database rows.
                    if (workTimes.Count == 0 && list.Count > 0 || workTimes.Count > 0 && dbLastModified < erpLastModified)
                    {
                        _context.WorkTimes.RemoveRange(workTimes);

                        foreach (var workTime in list)
                        {
                            // From later than To means the shift crosses midnight, for example
                            // 22:00 to 06:00.
                            var reverse = workTime.From is not null
                                          && workTime.To is not null
                                          && workTime.From > workTime.To;

                            // A record with no From cannot produce a row, so an exit-only record
                            // is dropped here.
                            if (workTime.From is null)
                            {
                                continue;
                            }

                            // Start and end are built as midnight of the day plus the feed's
                            // times. An open entry (no To) keeps EndDate null.
                            var erp = new WorkTime
                            {
                                CompanyId = companyId,
                                UserId = userId,
                                Day = date,

                                StartDate = date.Add(workTime.From.Value),
                                EndDate = workTime.To is null ? null : date.Add(workTime.To.Value),
                                Origin = WorkTimeOrigin.Erp,
                                SynchronizedWithErp = true
                            };

                            // The row is new, so only the after values are recorded in its
                            // history.
                            erp.ChangeHistories.Add(new WorkTimeChangeHistory
                            {
                                Origin = WorkTimeChangeHistoryOrigin.Erp,
                                EntranceAfter = workTime.From!.Value,
                                ExitAfter = workTime.To
                            });

                            // Moves the end of an overnight shift onto the next day. For example,
                            // 22:00–06:00 on the 5th ends at 06:00 on the 6th instead of the 5th.
                            if (reverse && erp.EndDate is not null)
                            {
                                erp.EndDate = erp.EndDate.Value.AddDays(1);
                            }

                            _context.WorkTimes.Add(erp);
                        }

                    }
                }
            }

            // These ids come from every WorkTime entry the context tracks as Deleted, which
            // includes the rows removed above.
            var allToRemove = _context.ChangeTracker.Entries<WorkTime>()
                .Where(e => e.State == EntityState.Deleted)
                .Select(e => e.Entity.Id).ToArray();

            // All staged deletes and inserts are saved in one call, stamped with the time captured
            // at the start.
            await _unitOfWork.CompleteAsync(now, cancellationToken, CacheType.Calendar);
            await _cacheManager.WorkTimeCache.RemoveFromCacheRange(allToRemove);

            return Result.Success();
        }
        catch (Exception e)
        {
            // Any exception ends the import. Changes staged before it are not saved by this call,
            // and the caller only sees a generic message.
            _logger.LogError(e, e.Message);
            return Result.Failure("Something went wrong");
        }
    }

    /// <summary>
    /// Loads every work time of the company with no date filter. Each incoming record is then
    /// applied on its own against at most one row per user and day.
    /// </summary>
    public async Task<Result> ImportDaySingleRcpAsync(Guid companyId,
        List<TransportRcpModel> models, CancellationToken cancellationToken = default)
    {
        try
        {
            var now = DateTime.Now;
            var companyWorktimes = await _context.WorkTimes
                .Where(x => x.CompanyId == companyId)
                .ToListAsync(cancellationToken);

            // New rows wait in this list and are added only after the loop. They are not in
            // companyWorktimes, so two records for the same user and empty day each create a
            // separate row.
            var added = new List<WorkTime>();
            foreach (var model in models)
            {
                var applicationUser = _cache.TryFind(model.EmployeeId, companyId);

                if (applicationUser is null)
                {
                    _logger.LogWarning("User with employeeId: {EmployeeId} is not found", model.EmployeeId);
                    continue;
                }

                if (applicationUser.Disabled(companyId))
                {
                    continue;
                }

                var userId = _cache.TryFind(model.EmployeeId, companyId)!.Id;

                var userWorkTimes = companyWorktimes
                    .Where(w => w.UserId == userId)
                    .ToList();

                foreach (var workingHours in model.WorkingHours)
                {
                    var date = workingHours.Date.ToDateTime(TimeOnly.MinValue);

                    // A default date (unset) stops the whole import with a failure. Changes staged
                    // for earlier records are not saved by this call.
                    if (workingHours.Date == default)
                    {
                        return Result.Failure(
                            $"Date member not provided in correct format. Should be \"yyyy-MM-dd\" but contains {workingHours.Date}");
                    }

                    var workTimes = userWorkTimes
                        .Where(w => w.Day.Date == date)
                        .ToList();

                    // Same overnight test as in the multiple import, computed before From is
                    // checked for null.
                    var reverse = workingHours.From is not null
                                  && workingHours.To is not null
                                  && workingHours.From > workingHours.To;

                    // When the day has no row, a new one is created from the record, unless From
                    // is missing.
                    if (!workTimes.Any())
                    {
                        if (workingHours.From is null)
                        {
                            continue;
                        }

                        var erp = new WorkTime
                        {
                            CompanyId = companyId,
                            UserId = userId,
                            Day = date,

                            StartDate = date.Add(workingHours.From.Value),
                            EndDate = workingHours.To is null ? null : date.Add(workingHours.To.Value),
                            Origin = WorkTimeOrigin.Erp
                        };

                        erp.ChangeHistories.Add(new WorkTimeChangeHistory
                        {
                            Origin = WorkTimeChangeHistoryOrigin.Erp,
                            EntranceAfter = workingHours.From.Value,
                            ExitAfter = workingHours.To
                        });

                        if (reverse && erp.EndDate is not null)
                        {
                            erp.EndDate = erp.EndDate.Value.AddDays(1);
                        }

                        added.Add(erp);
                        continue;
                    }

                    // Only the first row in loaded order is kept. All further rows for that day
                    // are deleted.
                    if (workTimes.Count > 1)
                    {
                        _context.WorkTimes.RemoveRange(workTimes.Skip(1));
                    }

                    var workTime = workTimes.First();

                    // A record with no From, To or LastModified deletes the remaining row.
                    if (workingHours is { From: null, To: null } && workingHours.LastModified is null)
                    {
                        _context.WorkTimes.Remove(workTime);
                        continue;
                    }

                    // An update needs the record's LastModified to be strictly later than the
                    // row's. When the row's LastModified is null, the lifted comparison is false,
                    // so such rows are never updated here.
                    if (workingHours.LastModified is null ||
                        !(workTime.LastModified < workingHours.LastModified.Value))
                    {
                        continue;
                    }

                    // The update is skipped when From is missing, or when both times already equal
                    // the row's times of day.
                    if (workingHours.From is null || workingHours.From == workTime.StartDate?.TimeOfDay
                                                      && workingHours.To == workTime.EndDate?.TimeOfDay)
                    {
                        continue;
                    }

                    // History keeps the row's times before and after this change, so the overwrite
                    // can be traced.
                    workTime.ChangeHistories.Add(new WorkTimeChangeHistory
                    {
                        Origin = WorkTimeChangeHistoryOrigin.Erp,
                        EntranceBefore = workTime.StartDate?.TimeOfDay,
                        ExitBefore = workTime.EndDate?.TimeOfDay,
                        EntranceAfter = workingHours.From!.Value,
                        ExitAfter = workingHours.To
                    });

                    // Times are rebuilt from the row's own Day rather than from the record's date;
                    // both resolve to the same midnight.
                    workTime.StartDate = workTime.Day.Add(workingHours.From!.Value);
                    workTime.EndDate = workingHours.To is null
                        ? null
                        : workTime.Day.Add(workingHours.To.Value);

                    // The overnight case is handled as on creation: an end earlier than the start
                    // moves to the next day.
                    if (reverse && workTime.EndDate is not null)
                    {
                        workTime.EndDate = workTime.EndDate.Value.AddDays(1);
                    }
                }
            }

            await _context.WorkTimes.AddRangeAsync(added, cancellationToken);
            // Deleted ids are collected before saving, as in the multiple-record import, so the
            // deleted entries can be removed from the cache.
            var allToRemove = _context.ChangeTracker.Entries<WorkTime>()
                .Where(e => e.State == EntityState.Deleted)
                .Select(e => e.Entity.Id).ToArray();

            // This save uses the same timestamp and cache type as the multiple import, but is not
            // given the cancellation token.
            await _unitOfWork.CompleteAsync(now, CacheType.Calendar);
            await _cacheManager.WorkTimeCache.RemoveFromCacheRange(allToRemove);

            return Result.Success();
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
            return Result.Failure("Something went wrong");
        }
    }

    /// <summary>
    /// Calculates for every day of range the user's worked time (closed entries of that day) and
    /// scheduled time (from the calendar day's schedule).
    /// </summary>
    public async Task<List<ApplicationUserWorkTimeDateStats>> GetUserBetweenDatesStats(Guid companyId,
        string userId, DateOnly from, DateOnly to)
    {
        var start = from.ToDateTime(TimeOnly.MinValue);
        var end = to.ToDateTime(TimeOnly.MinValue);

        // Only closed entries count, since both StartDate and EndDate must be set. Both ends of
        // the range are inclusive.
        var workTimes = await _context.WorkTimes
            .Where(x => x.CompanyId == companyId
                        && x.UserId == userId
                        && x.Day >= start && x.Day <= end
                        && x.StartDate != null && x.EndDate != null)
            .Select(x => new { x.Day, x.StartDate, x.EndDate })
            .ToListAsync();

        var calendarDays = await _calendarDayService.GetList(start, end, userId, companyId);

        var result = new List<ApplicationUserWorkTimeDateStats>();
        // One stat is produced per date, inclusive of both ends. For example, the 1st to the 3rd
        // gives three entries, and from after to gives an empty list.
        for (var date = from; date <= to; date = date.AddDays(1))
        {
            var day = date.ToDateTime(TimeOnly.MinValue);
            // A day with no calendar entry, or with an incomplete schedule, reports zero scheduled
            // time.
            var calendarDay = calendarDays.FirstOrDefault(c => c.Day.Date == day);
            result.Add(new ApplicationUserWorkTimeDateStats
            {
                Date = date,
                TotalWorkedTime = workTimes
                    .Where(x => x.Day.Date == day)
                    .Aggregate(TimeSpan.Zero, (sum, x) => sum + (x.EndDate!.Value - x.StartDate!.Value)),
                TotalScheduledTime = calendarDay is { ScheduleStart: not null, ScheduleEnd: not null }
                    ? calendarDay.ScheduleEnd.Value - calendarDay.ScheduleStart.Value
                    : TimeSpan.Zero
            });
        }

        return result;
    }

    /// <summary>
    /// The first list holds user ids whose card has any non-exit event, and the second holds those
    /// with any exit event. A user appears once per list but may appear in both.
    /// </summary>
    internal static (List<string> EnterNotExitIds, List<string> ExitNotEnterIds) ResolveRoundingUserIds(
        List<UserWorkTimeCard> cards,
        ICollection<IBackgroundWorkTimeModel> workTimes)
    {
        var enterNotExitIds = cards
            .Where(c =>
                workTimes.Any(w => !w.Exit
                                   && w.CardId == c.CardId))
            .Select(c => c.UserId)
            .Distinct()
            .ToList();

        var exitNotEnterIds = cards
            .Where(c =>
                workTimes.Any(w => w.Exit
                                   && w.CardId == c.CardId))
            .Select(c => c.UserId)
            .Distinct()
            .ToList();

        return (enterNotExitIds, exitNotEnterIds);
    }
}
