/*
 * Copies one person's scheduling patterns onto several other people for the requested dates, then
 * rebuilds those people's calendar days and tells the requester how it went. Handle reads every
 * involved person's current pattern priorities in one query, loads the source's pattern periods,
 * and builds one new assignment per source date and target. The assignment is skipped when a norm,
 * permission or blocked-date check fails. All assignments that pass are saved together before
 * ApplyAllPatternsToCalendarDays recomputes the days. Messages from skipped cases are gathered in
 * _errorMessages and turn the result into a partial failure, even though the passing assignments
 * stay saved.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.CalendarDayEntities;
using Application.Signalr;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.PatternPeriods.Commands;

public sealed class CopySchedulesCommandHandler: IRequestHandler<CopySchedulesCommand, Result>
{
    private IAppDbContext _context;
    private ICurrentUserService _currentUserService;
    private ICache _cache;
    private IUnitOfWork _unitOfWork;
    private ICalendarRepository _calendarRepository;
    private ICalendarDayService _calendarDayService;
    private IScheduleRepository _scheduleRepository;
    private IApplicationUserRepository _applicationUserRepository;
    private ICalendarDayRepository _calendarDayRepository;
    private ILogger<ChangeSchedulesCommandHandler> _logger;
    private IAppHubService _hubService;
    /// <summary>
    /// Being a set, it keeps one entry per distinct reason, so fifty blocked days still yield a
    /// single message of each kind.
    /// </summary>
    private readonly HashSet<string> _errorMessages;
    
    public CopySchedulesCommandHandler(IAppDbContext context, ICurrentUserService currentUserService, ICache cache, IUnitOfWork unitOfWork, ICalendarRepository calendarRepository, ICalendarDayService calendarDayService, IScheduleRepository scheduleRepository, IApplicationUserRepository applicationUserRepository, ICalendarDayRepository calendarDayRepository, ILogger<ChangeSchedulesCommandHandler> logger, IAppHubService hubService)
    {
        _context = context;
        _currentUserService = currentUserService;
        _cache = cache;
        _unitOfWork = unitOfWork;
        _calendarRepository = calendarRepository;
        _calendarDayService = calendarDayService;
        _scheduleRepository = scheduleRepository;
        _applicationUserRepository = applicationUserRepository;
        _calendarDayRepository = calendarDayRepository;
        _logger = logger;
        _hubService = hubService;
        _errorMessages = [];
    }

    public async Task<Result> Handle(CopySchedulesCommand request, CancellationToken cancellationToken)
    {
        var createUserId = _currentUserService.GetUserIdOrThrow();
        // This runs outside the try block, so a missing user or company fails without the error
        // toast.
        var companyId = _currentUserService.CompanyId.Value;

        try
        {
            // The result is keyed by person, then by date, and gives each date's pattern period,
            // priority, offset and start date; the source is queried together with the targets.
            var patternPeriodDates = await _scheduleRepository.GetPatternPeriodsDatesPriorities(companyId, request.CopyToIds.Union([request.CopyFromId]), request.Dates, cancellationToken);
            
            // If the source has no pattern on any requested date, nothing is saved, recomputed or
            // toasted.
            if (!patternPeriodDates.TryGetValue(request.CopyFromId, out var dates))
            {
                return Result.Failure("There is nothing to copy from.");
            }

            // Only periods referenced by the source's dates are loaded, with their day
            // definitions, so work time can be measured below.
            var existingPatterns = await _context.PatternPeriods
                .Include(x => x.Days)
                .ThenInclude(x => x.PatternDay)
                .ThenInclude(x => x.TimeDefinitions)
                .Where(x => x.CompanyId == companyId
                            && dates
                                .Select(d => d.Value.PatternPeriodId)
                                .Contains(x.Id))
                .ToListAsync(cancellationToken);
            
            var patternsPeriodApplicationUser = new List<PatternPeriodApplicationUser>();
            
            foreach (var dd in dates)
            {
                var (date, patternPeriodPriorityDate) = dd;
                var existingPattern = existingPatterns.FirstOrDefault(x => x.Id == patternPeriodPriorityDate.PatternPeriodId);

                if (existingPattern == null)
                {
                    continue;
                }
                
                // Work time comes from the first day of the pattern only; a pattern with no days
                // counts as zero and so never trips the norm check.
                var workTime = existingPattern.Days.FirstOrDefault()?.PatternDay.TimeDefinitions.CalculateWorkTimeOfTimeDefinitionsTimeSpan() ?? TimeSpan.Zero;
        
                foreach (var userId in request.CopyToIds)
                {
                    var workScheme = _applicationUserRepository.GetWorkScheme(companyId, userId, date.ToDateOnly());
                    // A person counts as fixed when the cached user has a GetErpId value for this
                    // company; an uncached person counts as not fixed.
                    var isUserFixed = _cache.FindUser(userId)?.GetErpId(companyId) != null;
                    
                    // The norm check only runs when the target's work scheme for that date asks
                    // for it; no scheme means no check.
                    if (workScheme?.BlockSchedulingOverNormInBillingPeriod == true)
                    {
                        var workSchemeInfo = await _applicationUserRepository.GetUserWorkSchemeInformation(companyId, userId, date);
                        var totalHoursTimeSpan = workSchemeInfo.CurrentHoursToWorkTicksFromMonth.TicksToTimeSpan();
                        
                        // The copy is refused when it would push worked time past the plan, e.g.
                        // planned 160h, current 152h: 8h of work gives 160 < 160, false, so it is
                        // allowed, but 9h gives 160 < 161 and is refused.
                        if (workSchemeInfo.PlannedHoursToWorkTicksFromMonth.TicksToTimeSpan() < totalHoursTimeSpan + workTime)
                        {
                            _logger.LogWarning("Can't edit schedule. Blocked by billing period norm: {Day}, UserId: {UserId}", date.ToString("yyyy-MM-dd"), userId);
                            _errorMessages.Add("Can't edit schedule. Blocked by overtime.");
                            continue;
                        }
                    }
                    
                    // Permission is checked for the date against the requesting user, so the
                    // answer is the same for every target on that date.
                    if (!await _scheduleRepository.CanEditSchedule(date, _currentUserService.UserId, companyId))
                    {
                        _logger.LogWarning("Can't edit schedule. Permission denied: {Day}, UserId: {UserId}", date.ToString("yyyy-MM-dd"), userId);
                        _errorMessages.Add("Can't edit schedule. Permission denied");
                        continue;
                    }
                    
                    // The range is the single day, so any blocked entry for this target on this
                    // date skips it.
                    var isBlocked = await _calendarDayRepository
                        .GetBlockedDates(companyId, date, date, userId, cancellationToken);

                    if (isBlocked.Count > 0)
                    {
                        var day = date.ToString("yyyy-MM-dd");
                        
                        _logger.LogWarning("Can't edit schedule. Blocked by overtime or overtime collect user application: {Day}, UserId: {UserId}", day, userId);
                        _errorMessages.Add("Can't edit schedule. Blocked by overtime or overtime collect user application.");

                        continue;
                    }
                    
                    // The copy must outrank whatever the target already has that day: an existing
                    // priority of 3 gives the new assignment 4, and a target with nothing there
                    // falls back to the default's priority.
                    var highestPriority = patternPeriodDates.TryGetValue(userId, out var existingPatternsPriorities) ? (existingPatternsPriorities.GetValueOrDefault(date, DefaultPatternPriorityDate).Priority) : DefaultPatternPriorityDate.Priority; 
                    
                    patternsPeriodApplicationUser.Add(new PatternPeriodApplicationUser(patternPeriodPriorityDate.Offset, highestPriority + 1, date, userId, createUserId, existingPattern, isUserFixed)
                    {
                        GlobalStartDate = patternPeriodPriorityDate.StartDate
                    });
                }
            }       
            
            // Every passing assignment is saved in one unit of work before any calendar day is
            // rebuilt, so the rebuild reads the new rows.
            await _context.AddRangeAsync(patternsPeriodApplicationUser, cancellationToken);
            await _unitOfWork.CompleteAsync(cancellationToken);
            
            // Listeners are notified only after the days have been recomputed.
            await ApplyAllPatternsToCalendarDays(request, companyId);
            await _calendarRepository.NotifyDayPatternListeners(companyId);
            
            // Skipped cases do not undo the saved assignments; the caller gets BadRequest with the
            // distinct messages and a warning toast.
            if (_errorMessages.Count != 0)
            {
                await _hubService.SendToastAsync(new ToastNotificationTargeted
                {
                    CompanyId = companyId,
                    Recipients = [createUserId],
                    TranslationKey = StaticTranslations.ToastKeys.ScheduleCopyPartiallySuccessful,
                    Type = ToastNotificationType.Warning,
                }, cancellationToken);

                return Result.Failure(_errorMessages, System.Net.HttpStatusCode.BadRequest);
            }
            
            await _hubService.SendToastAsync(new ToastNotificationTargeted
                {
                    CompanyId = companyId,
                    Recipients = [createUserId],
                    TranslationKey = StaticTranslations.ToastKeys.ScheduleCopySuccessful,
                    Type = ToastNotificationType.Success,
                }, cancellationToken);
            
            return Result.Success();
        }
        catch (Exception e)
        {
            await _hubService.SendToastAsync(new ToastNotificationTargeted
            {
                CompanyId = companyId,
                Recipients = [createUserId],
                TranslationKey = StaticTranslations.ToastKeys.ScheduleCopyFailed,
                Type = ToastNotificationType.Error,
            }, cancellationToken);
            
            _logger.LogError(e, "Error in CopySchedulesCommandHandler.Handle");
            return Result.Failure("Something went wrong");
        }
    }
    
    /// <summary>
    /// Recomputes the calendar of each target for every requested date, one single-day range per
    /// call, including dates where the copy was skipped or the source had no pattern.
    /// </summary>
    private async Task ApplyAllPatternsToCalendarDays(CopySchedulesCommand request, Guid companyId)
    {
        foreach (var userId in request.CopyToIds)
        {
            // Dates become midnight DateTime values because UpdateSchedules takes DateTime start
            // and end.
            var dates = request.Dates.Select(date => date.ToDateTime(TimeOnly.MinValue)).ToList();

            foreach (var date in dates)
            {
                await _calendarDayService.UpdateSchedules(_scheduleRepository, date, date,
                    userId, _cache.FindUser(userId)?.DisplayName, companyId: companyId);
            }
        }
    }

    private static PatternPeriodPriorityDate DefaultPatternPriorityDate
        => new(1000, -1, DateTime.MinValue, 0, null);
}
