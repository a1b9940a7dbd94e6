/*
 * Sets the working hours of one or more users on given days. It either assigns an existing pattern
 * period to each day, or copies each user's current day schedule with new start and end times.
 * When CopyToOtherUsers is set and FilteredUsers is not empty, each source day's schedule is
 * fanned out as nested commands, one per target user. Assigning a pattern on a working day
 * triggers a nested hours run whose command has Decrement() applied. Permission and blocked-date
 * failures skip the day and record a message, which only the outermost call throws, after the
 * other days are saved.
 */
using System.Data.Common;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.CalendarDayEntities;
using Application.CaApplication.CalendarDays.Queries.GetCalendarDay;
using Application.CaApplication.Common.Exceptions;
using Domain;
using Domain.Common;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.CalendarDays.Commands.ChangeCalendarDayHours;

public class ChangeCalendarDayHoursCommandHandler : IRequestHandler<ChangeCalendarDayHoursCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;
    private readonly IScheduleRepository _scheduleRepository;
    private readonly ICache _cache;
    private readonly IUnitOfWork _unitOfWork;
    private readonly ICalendarDayService _calendarDayService;
    private readonly ICalendarRepository _calendarRepository;
    private readonly ISender _mediator;
    private readonly ICalendarDayRepository _calendarDayRepository;
    private readonly ILogger<ChangeCalendarDayHoursCommandHandler> _logger;

    /// <summary>
    /// Holds the last restriction message from any skipped day. Nested runs share this instance, so
    /// their messages land here too, and a later message overwrites an earlier one.
    /// </summary>
    private string _failedByRestrictions = null!;
    /// <summary>
    /// Number of HandleNested calls in progress. Zero marks the outermost Handle, which is the only
    /// level that throws the collected message.
    /// </summary>
    private int _nestedHandleDepth;
    public ChangeCalendarDayHoursCommandHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService,
        IScheduleRepository scheduleRepository,
        ICache cache,
        IUnitOfWork unitOfWork,
        ICalendarDayService calendarDayService,
        ICalendarRepository calendarRepository,
        ISender mediator,
        ICalendarDayRepository calendarDayRepository,
        ILogger<ChangeCalendarDayHoursCommandHandler> logger)
    {
        _context = context;
        _currentUserService = currentUserService;
        _scheduleRepository = scheduleRepository;
        _cache = cache;
        _unitOfWork = unitOfWork;
        _calendarDayService = calendarDayService;
        _calendarRepository = calendarRepository;
        _mediator = mediator;
        _calendarDayRepository = calendarDayRepository;
        _logger = logger;
    }

    public async Task Handle(ChangeCalendarDayHoursCommand request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.CompanyId ?? throw new SepException("CompanyId cannot be null");
        var currentUserId = _currentUserService.UserId ?? throw new SepException("UserId cannot be null");
        
        var userDayParams = request.SchedulesToCopy;
        // Without SchedulesToCopy, the command acts on the single pair of UserId and Day. With it,
        // request.Day is set to the smallest day string, which for zero-padded year-month-day
        // strings is the earliest date.
        if (userDayParams == null || userDayParams.Count == 0)
        {
            userDayParams = new List<ChangeCalendarDayHoursRangeParameters>(1)
            {
                new(request.UserId, new List<string>(1){request.Day})
            };
        }
        else
        {
            request.Day = userDayParams.SelectMany(x=>x.Days).Min()!;
        }
        // Copy mode: for every source user and day, and for every filtered user, a nested command
        // carries the source schedule's hours, pattern period id, offset and dates.
        // UpdatedScheduleId is set there, so each nested run takes the pattern path below. For
        // example, two source days and three filtered users give six nested runs.
        if (request.CopyToOtherUsers && request.FilteredUsers.Count > 0)
        {
            foreach (var scheduleToCopy in userDayParams)
            {
                foreach (var dayToCopy in scheduleToCopy.Days)
                {
                    var sourceSchedule = await _scheduleRepository.TryGetUserScheduleFromDb(companyId, dayToCopy.ToDateTime()!.Value, scheduleToCopy.UserId, true);
                    foreach (var userId in request.FilteredUsers)
                    {
                        var copyToOtherEmployee = new ChangeCalendarDayHoursCommand
                        {
                            UserId = userId, StartTime = sourceSchedule!.StartTime.ToShortTime(),
                            EndTime = sourceSchedule.EndTime.ToShortTime(), UpdatedScheduleId = sourceSchedule.PatternPeriodId,
                            Day = dayToCopy, PatternOffset = sourceSchedule.Offset,
                            PatternCreatedDate = sourceSchedule.CreatedDate,
                            PatternGlobalStartDate = sourceSchedule.GlobalStartDate,
                        };
                        await HandleNested(copyToOtherEmployee, cancellationToken);
                    }
                }
            }
            // Returns without the final save and notify below, because each nested run has already
            // done them for itself.
            if (_nestedHandleDepth == 0 && !string.IsNullOrEmpty(_failedByRestrictions))
            {
                throw new Exception(_failedByRestrictions);
            }
            return;
        }

        PatternPeriod? patternPeriod = null;
        // The pattern is loaded once before any day is processed, so an unknown id throws
        // NotFoundException before anything is written.
        if (request.UpdatedScheduleId != null)
        {
             patternPeriod = await _context.PatternPeriods
                .AsNoTracking()
                .FirstOrDefaultAsync(c => c.Id == request.UpdatedScheduleId, cancellationToken);
             if (patternPeriod == null)
             {
                 throw new NotFoundException("Pattern not found", request.UpdatedScheduleId.Value);
             }
        }

        foreach (var scheduleToCopy in userDayParams)
        {
            if (string.IsNullOrWhiteSpace(scheduleToCopy.UserId))
            {
                _logger.LogWarning("UserId is null or empty.");
                continue;
            }
            // hasErpId is true when the user holds a foreign id for this company. Together with
            // the pattern's or copy's ErpId, it chooses between the two ErpStatus values.
            var userFromCache = _cache.FindUser(scheduleToCopy.UserId);
            var hasErpId = userFromCache.ForeignIds.Any(foreignId => foreignId.CompanyId == companyId);
            
            // Distinct stops a day that is listed twice from being written twice.
            foreach (var dayToCopy in scheduleToCopy.Days.Distinct())
            {
                var day = dayToCopy.ToDateTime();
                if (day == null)
                {
                    _logger.LogWarning("Can't parse Day: {Day}, UserId: {UserId}", dayToCopy, scheduleToCopy.UserId);
                    continue;
                }
                
                // A permission or blocked-date failure skips only this day. The loop goes on, and
                // the message is raised at the end.
                bool hasPermission = await _scheduleRepository.CanEditSchedule(
                    day.Value,
                    currentUserId,
                    companyId
                );
                if(!hasPermission)
                {
                    _logger.LogWarning("Can't edit schedule. Permission denied: {Day}, UserId: {UserId}", dayToCopy, scheduleToCopy.UserId);
                    _failedByRestrictions = "Can't edit schedule. Permission denied";
                    continue;
                }

                var blockedDates = await _calendarDayRepository.GetBlockedDates(companyId, day.Value, day.Value, scheduleToCopy.UserId, cancellationToken);
                if (blockedDates.Count > 0)
                {
                    _logger.LogWarning("Can't edit schedule. Blocked by overtime or overtime collect user application: {Day}, UserId: {UserId}", dayToCopy, scheduleToCopy.UserId);
                    _failedByRestrictions = "Blocked by overtime or overtime collect user application";
                    continue;
                }

                // Pattern mode: the assignment covers only this day, with a priority one above the
                // highest conflicting priority. With conflicts at 3 and 5 it gets 6, and with no
                // conflicts it gets 1. Offset falls back to the offset mapped from Monday, and
                // CreatedDate falls back to now.
                if (request.UpdatedScheduleId != null)
                {
                    var highestPriority = await GetHighestPriority(0, scheduleToCopy.UserId, companyId, day.Value);
                    _context.PatternPeriodApplicationUser.Add(new PatternPeriodApplicationUser(scheduleToCopy.UserId)
                    {
                        Guid = Guid.NewGuid(),
                        Offset = request.PatternOffset ?? BasicExtensions.MapOffsetFromDayOfWeek((int)DayOfWeek.Monday),
                        Priority = highestPriority + 1,
                        CreatedDate = request.PatternCreatedDate ?? DateTime.Now,
                        GlobalStartDate = request.PatternGlobalStartDate,
                        SystemCreatedDate = DateTime.Now,
                        EndDate = day.Value,
                        StartDate = day.Value,
                        UserId = scheduleToCopy.UserId,
                        PatternPeriodId = request.UpdatedScheduleId.Value,
                        ErpStatus = patternPeriod!.ErpId != null && hasErpId ? ErpStatus.OczekiwanieNaWysylke : ErpStatus.Brak,
                    });
                }
                else
                {
                    // The schedule is read for the loop's user, so each user in the list gets
                    // hours based on their own schedule.
                    var sourceSchedule = await _scheduleRepository.TryGetUserScheduleFromDb(companyId, day.Value, scheduleToCopy.UserId, true);

                    // A missing schedule throws and stops the remaining days, while days already
                    // handled stay saved by their own CompleteAsync calls.
                    if (sourceSchedule == null)
                    {
                        throw new SepException("Schedule is null.");
                    }

                    var modifications = new List<ScheduleHoursModel>();
                    // The schedule gets an hours change for this day only when it has both a
                    // belongs value and a type; otherwise it is copied with an empty modification
                    // list.
                    if (sourceSchedule.ScheduleBelongs.HasValue && sourceSchedule.ScheduleType.HasValue)
                    {
                        modifications.Add(new ScheduleHoursModel
                        {
                            Belongs = sourceSchedule.ScheduleBelongs.Value,
                            StartTime = request.StartTime,
                            EndTime = request.EndTime,
                            ScheduleType = sourceSchedule.ScheduleType.Value,
                            StartDate = day.Value.ToUnixTimestamp(),
                            EndDate = day.Value.ToUnixTimestamp()
                        });
                    }

                    var createdSchedule = await _scheduleRepository.CopyOneDaySchedule(sourceSchedule, companyId, modifications);

                    // Here the fallback priority is the source schedule's own, so without
                    // conflicts the copy takes the source priority.
                    var highestPriority = await GetHighestPriority(sourceSchedule.Priority, scheduleToCopy.UserId, companyId, day.Value);

                    // The copy gets the highest conflicting priority, or one less when
                    // DecrementPriority() is true, as it is on the follow-up command built with
                    // Decrement() below.
                    createdSchedule.Users.Add(new PatternPeriodApplicationUser(scheduleToCopy.UserId)
                    {
                        Priority = request.DecrementPriority() ? highestPriority - 1 : highestPriority,
                        UserId = scheduleToCopy.UserId,
                        StartDate = day.Value,
                        EndDate = day.Value,
                        ErpStatus = !hasErpId || createdSchedule.ErpId == null ? ErpStatus.Brak : ErpStatus.OczekiwanieNaWysylke,
                    });
                }

                // The first save stores the new assignment before UpdateSchedules runs for this
                // day and user. The second save stores the changes UpdateSchedules tracked.
                await _unitOfWork.CompleteAsync();
                    
                await _calendarDayService.UpdateSchedules(
                    _scheduleRepository,
                    day.Value,
                    day.Value,
                    userFromCache.Id,
                    userFromCache.DisplayName!,
                    companyId
                );
                await _unitOfWork.CompleteAsync();

                // After a pattern is assigned, the day is read back. When it is not a day off, the
                // command is re-run for this user and day in hours mode; a null result skips this
                // step.
                if (request.UpdatedScheduleId != null)
                {
                    var dayEntry = await _mediator.Send(new GetCalendarDayQuery
                    {
                        Day = day.Value.ToString("yyyy-MM-dd"), UserId = userFromCache.Id
                    }, cancellationToken);
                    if (dayEntry is { IsDayOff: false })
                    {
                        // The copy keeps CopyToOtherUsers and FilteredUsers, which did not trigger
                        // copy mode on this path, so the nested run does not enter it either. Its
                        // single-day SchedulesToCopy also sets its Day.
                        var commandForDayOff = request with
                        {
                            UpdatedScheduleId = null,
                            Day = dayToCopy,
                            SchedulesToCopy = new List<ChangeCalendarDayHoursRangeParameters> { scheduleToCopy with { Days = new List<string>(1){dayToCopy} } },
                        };
                        commandForDayOff.Decrement();
                        await HandleNested(commandForDayOff, cancellationToken);
                    }
                }
            }
        }
        // Each Handle call, nested ones included, saves and notifies the company's day pattern
        // listeners once here.
        await _unitOfWork.CompleteAsync(cancellationToken);
        await _calendarRepository.NotifyDayPatternListeners(companyId);

        // final error message
        if (_nestedHandleDepth == 0 && !string.IsNullOrEmpty(_failedByRestrictions))
        {
            // Throws a plain Exception with the last recorded message. Every day that passed the
            // checks has already been saved.
            throw new Exception(_failedByRestrictions);
        }
    }

    /// <summary>
    /// The finally block restores the depth even when the nested run throws, so a failure cannot
    /// leave later calls on this instance treated as nested.
    /// </summary>
    private async Task HandleNested(ChangeCalendarDayHoursCommand command, CancellationToken cancellationToken)
    {
        _nestedHandleDepth++;
        try
        {
            await Handle(command, cancellationToken);
        }
        finally
        {
            _nestedHandleDepth--;
        }
    }

    private async Task<int> GetHighestPriority(int @default, string userId, Guid companyId, DateTime day)
    {
        var periodPatternConflicts = await _scheduleRepository.GetPeriodPatternConflicts(day.ToUnixTimestamp(), day.ToUnixTimestamp(), userId, companyId);
        if (periodPatternConflicts.Count == 0)
        {
            return @default;
        }
        return periodPatternConflicts.OrderByDescending(o => o.Priority).First().Priority;
    }
}
