/*
 * Applies a pattern period to chosen users on chosen dates, and updates their calendar days to
 * match. Handle loads the pattern with its days and time definitions. If the request carries a
 * time definition that the pattern cannot use as it is, Handle builds a derived pattern and reuses
 * a stored pattern with the same hash where one exists.
 * AddPatternPeriodApplicationUsersToDbContext then makes one assignment per allowed user-date,
 * skipping dates that fail the norm, permission or blocked-date checks. The assignments are saved
 * before the calendar days are updated and listeners are notified. Skipped dates gather messages
 * in _errorMessages, and these turn the result into a partial failure.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.CalendarDayEntities;
using Application.Signalr;
using Domain;
using Domain.Common;
using Domain.Helpers;
using static Domain.Helpers.StaticTranslations;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Net;

namespace Application.CaApplication.PatternPeriods.Commands
{
    public sealed class ChangeSchedulesCommandHandler : IRequestHandler<ChangeSchedulesCommand, Result>
    {
        private readonly IAppDbContext _context;
        private readonly ICurrentUserService _currentUserService;
        private readonly ICache _cache;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ICalendarRepository _calendarRepository;
        private readonly ICalendarDayService _calendarDayService;
        private readonly IScheduleRepository _scheduleRepository;
        private readonly ICalendarDayRepository _calendarDayRepository;
        private readonly IApplicationUserRepository _applicationUserRepository;
        private readonly ILogger<ChangeSchedulesCommandHandler> _logger;
        private readonly IAppHubService _hubService;
        /// <summary>
        /// Distinct rejection reasons gathered while building assignments. Because it is a set, one
        /// reason that many dates hit is reported once.
        /// </summary>
        private readonly HashSet<string> _errorMessages;

        public ChangeSchedulesCommandHandler(
            IAppDbContext context,
            ICurrentUserService currentUserService,
            ICache cache,
            IUnitOfWork unitOfWork,
            ICalendarRepository calendarRepository,
            ICalendarDayService calendarDayService,
            IScheduleRepository scheduleRepository,
            ICalendarDayRepository calendarDayRepository,
            IApplicationUserRepository applicationUserRepository,
            ILogger<ChangeSchedulesCommandHandler> logger,
            IAppHubService hubService)
        {
            _context = context;
            _currentUserService = currentUserService;
            _cache = cache;
            _unitOfWork = unitOfWork;
            _calendarRepository = calendarRepository;
            _calendarDayService = calendarDayService;
            _scheduleRepository = scheduleRepository;
            _calendarDayRepository = calendarDayRepository;
            _applicationUserRepository = applicationUserRepository;
            _logger = logger;
            _hubService = hubService;
            _errorMessages = [];
        }

        /// <summary>
        /// Fallback used when no stored priority exists for a user and date. Only its Priority is
        /// read here.
        /// </summary>
        private static PatternPeriodPriorityDate DefaultPatternPriorityDate => new(1000, -1, DateTime.MinValue, 0, null);

        public async Task<Result> Handle(ChangeSchedulesCommand request, CancellationToken cancellationToken)
        {
            // Both lookups sit outside the try block, so a missing user or company id fails before
            // any toast is sent.
            var requestedBy = _currentUserService.GetUserIdOrThrow();
            var companyId = _currentUserService.CompanyId!.Value;

            try
            {
                // The pattern is matched on company as well as id, so a pattern from another
                // company counts as not found.
                var patternPeriod = await GetWholePattern()
                    .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Id == request.PatternPeriodId, cancellationToken);
                if (patternPeriod == default) return Result.Failure("Pattern period not found", HttpStatusCode.BadRequest);

                // Time definitions of the pattern's lowest-index day, in index order. This is null
                // when the pattern has no days.
                var mainPatternPeriodDayTimeDefinitions = patternPeriod
                    .Days
                    .OrderBy(x => x.Index)
                    .Select(x => x.PatternDay)
                    .FirstOrDefault()?
                    .TimeDefinitions
                    .OrderBy(x => x.Index);

                // A pattern with no days cannot be turned into a derived pattern, so a request
                // that carries both a start and an end time is refused.
                if (mainPatternPeriodDayTimeDefinitions is null &&
                    request.TimeDefinition?.StartTime is not null &&
                    request.TimeDefinition.EndTime.HasValue)
                {
                    return Result.Failure(
                        "Time definition not found for that pattern period. Make sure that pattern period is created correctly.",
                        HttpStatusCode.BadRequest);
                }

                // Existing priorities are fetched in one query, for every requested user and the
                // union of all their dates.
                var usersPatternPeriodsLastPriorityDatesForRequestedDates = await _scheduleRepository.GetPatternPeriodsDatesPriorities(
                    companyId,
                    request.UserDates.Select(x => x.UserId),
                    request.UserDates.SelectMany(x => x.Dates).Distinct(),
                    cancellationToken);

                List<PatternPeriodApplicationUser> patternPeriodApplicationUsers;

                // A derived pattern is built only when both times are given and the resolver says
                // the loaded pattern cannot be used directly. In every other case the loaded
                // pattern is assigned unchanged.
                if (
                    request.TimeDefinition?.StartTime is not null &&
                    request.TimeDefinition.EndTime is not null &&
                    !PatternPeriodTimeDefinitionResolver.CanUsePatternDirectly(
                        mainPatternPeriodDayTimeDefinitions,
                        request.TimeDefinition))
                {
                    var intervalPattern = PatternPeriodTimeDefinitionResolver.BuildPatternFromTimeDefinition(
                        patternPeriod,
                        request.TimeDefinition);

                    // Candidates are narrowed by hash in the database. The exact match is then
                    // picked in memory with the == comparison, so a hash collision cannot select a
                    // different pattern.
                    var existingIntervalPattern = await GetWholePattern()
                        .Where(x => x.Hash.HasValue && x.Hash == intervalPattern.Hash)
                        .ToListAsync(cancellationToken);

                    var existingPattern = existingIntervalPattern.FirstOrDefault(x => x == intervalPattern);

                    if (existingPattern is null)
                    {
                        // A new derived pattern is only tracked here. It is written by the same
                        // CompleteAsync that saves the assignments that point to it.
                        _context.PatternPeriods.Add(intervalPattern);
                        existingPattern = intervalPattern;
                    }

                    patternPeriodApplicationUsers = await AddPatternPeriodApplicationUsersToDbContext(
                        request,
                        companyId,
                        usersPatternPeriodsLastPriorityDatesForRequestedDates,
                        requestedBy,
                        existingPattern,
                        cancellationToken);
                }
                else
                {
                    patternPeriodApplicationUsers = await AddPatternPeriodApplicationUsersToDbContext(
                        request,
                        companyId,
                        usersPatternPeriodsLastPriorityDatesForRequestedDates,
                        requestedBy,
                        patternPeriod,
                        cancellationToken);
                }

                // The returned list holds only the dates that passed every check. It may be empty,
                // and the save still runs.
                await _context.PatternPeriodApplicationUser.AddRangeAsync(patternPeriodApplicationUsers, cancellationToken);

                await _unitOfWork.CompleteAsync(cancellationToken);

                // Calendar days are updated only after the assignments are saved. This runs for
                // every requested date, including the dates that were skipped.
                await ApplyAllPatternsToCalendarDays(request, companyId);

                await _calendarRepository.NotifyDayPatternListeners(companyId);

                // Dates that were skipped do not undo the saved ones: the caller gets a warning
                // toast and a 206 result that lists each distinct reason.
                if (_errorMessages.Count > 0)
                    return await SendPartialFailureToastMessage(cancellationToken, companyId, requestedBy, _errorMessages);

                await _hubService.SendToastAsync(
                    new ToastNotificationTargeted
                    {
                        CompanyId = companyId,
                        Recipients = [requestedBy],
                        TranslationKey = ToastKeys.ChangeScheduleSuccess,
                        Type = ToastNotificationType.Success
                    },
                    cancellationToken);

                return Result.Success();
            }
            catch (Core.Exceptions.SepException e)
            {
                return await SendPartialFailureToastMessage(cancellationToken, companyId, requestedBy, [e.Message]);
            }
            catch (Exception ex)
            {
                // Any other exception sends an error toast and is logged, then falls through to
                // the generic failure below.
                await _hubService.SendToastAsync(
                    new ToastNotificationTargeted
                    {
                        CompanyId = companyId,
                        Recipients = [requestedBy],
                        TranslationKey = ToastKeys.ChangeScheduleError,
                        Type = ToastNotificationType.Error
                    },
                    cancellationToken);

                _logger.LogError(ex, "Error in ChangeSchedulesCommandHandler.Handle");
            }

            return Result.Failure("Something went wrong");
        }

        /// <summary>
        /// Shared by the skipped-date path and the SepException path: it sends a warning toast to
        /// the requester and returns a failure with status 206, PartialContent.
        /// </summary>
        private async Task<Result> SendPartialFailureToastMessage(
            CancellationToken cancellationToken,
            Guid companyId,
            string requestedBy,
            ICollection<string> failureMessage)
        {
            await _hubService.SendToastAsync(
            new ToastNotificationTargeted
            {
                CompanyId = companyId,
                Recipients = [requestedBy],
                TranslationKey = ToastKeys.ChangeScheduleWarning,
                Type = ToastNotificationType.Warning
            },
            cancellationToken);

            return Result.Failure(failureMessage, HttpStatusCode.PartialContent);
        }

        /// <summary>
        /// Eager-loads days, each day's pattern day and its time definitions. The callers walk this
        /// whole graph in memory and compare full patterns.
        /// </summary>
        private IQueryable<PatternPeriod> GetWholePattern() => _context.PatternPeriods
                    .Include(x => x.Days).ThenInclude(x => x.PatternDay).ThenInclude(x => x.TimeDefinitions);

        /// <summary>
        /// Updates calendar days one date at a time, with the same start and end date, using each
        /// user's distinct dates. The display name comes from the cache and is null for a user the
        /// cache does not hold.
        /// </summary>
        private async Task ApplyAllPatternsToCalendarDays(ChangeSchedulesCommand request, Guid companyId)
        {
            foreach (var userDateGroup in request.UserDates)
            {
                var userId = userDateGroup.UserId;

                foreach (var date in userDateGroup.Dates.Distinct().Select(x => {
                    // A DateOnly becomes midnight of that day, the same form used when the
                    // assignments were built.
                    return x.ToDateTime(TimeOnly.MinValue);
                }))
                {
                    await _calendarDayService.UpdateSchedules(
                        _scheduleRepository,
                        date,
                        date,
                        userId,
                        _cache.FindUser(userId)?.DisplayName,
                        companyId);
                }
            }
        }

        /// <summary>
        /// Builds, without saving, one assignment per user and distinct date that passes all
        /// checks. Each failed check logs a warning, records its reason and moves on to the next
        /// date.
        /// </summary>
        private async Task<List<PatternPeriodApplicationUser>> AddPatternPeriodApplicationUsersToDbContext(
            ChangeSchedulesCommand request,
            Guid companyId,
            Dictionary<string, Dictionary<DateTime, PatternPeriodPriorityDate>> usersActualPatterns,
            string requestedBy,
            PatternPeriod patternPeriod,
            CancellationToken cancellationToken)
        {
            var patternPeriodApplicationUsers = new List<PatternPeriodApplicationUser>();
            foreach (var userDateGroup in request.UserDates)
            {
                // This total runs per month across the user's accepted dates only. On the k-th
                // accepted date of a month the norm check compares against k days of pattern time,
                // for example 3 × 8h = 24h on the third date, not just that single day.
                var totalDurationsOfPatternPeriodByMonth = new Dictionary<(int Year, int Month), TimeSpan>();
                var userId = userDateGroup.UserId;
                // False when the cache has no such user, or the user has no ERP id for this
                // company.
                var hasERPId = _cache.FindUser(userId)?.GetErpId(companyId).HasValue ?? false;

                var distinctDates = userDateGroup.Dates.Distinct();

                foreach (var date in distinctDates.Select(x => x.ToDateTime(TimeOnly.MinValue)))
                {
                    // calculate duration of time spans defined for pattern period (for calculation whether user's total time of work didn't exceed)
                    TimeSpan durationOfDayDefinitions = patternPeriod.Days.FirstOrDefault()?.PatternDay.TimeDefinitions.CalculateWorkTimeOfTimeDefinitionsTimeSpan() ?? TimeSpan.Zero;
                    var monthKey = (date.Year, date.Month);
                    // Candidate monthly total if this date is accepted. It is written back only
                    // after every check passes, so rejected dates do not count toward later ones.
                    TimeSpan totalDurationOfPatternPeriod = totalDurationsOfPatternPeriodByMonth.GetValueOrDefault(monthKey) + durationOfDayDefinitions;

                    // The norm check runs only when the user's work scheme for that date blocks
                    // scheduling over the norm.
                    if (_applicationUserRepository.GetWorkScheme(companyId, userId, date.ToDateOnly()) is { BlockSchedulingOverNormInBillingPeriod: true })
                    {
                        var reponse = await _applicationUserRepository.GetUserWorkSchemeInformation(
                        companyId,
                        userId,
                        date);

                        var currentHoursToWorkNorm = reponse.CurrentHoursToWorkTicksFromMonth.TicksToTimeSpan();

                        // The date is rejected when planned hours are below current hours plus the
                        // candidate total. For example, with 160h planned, 140h current and 8h
                        // days: the first date gives 148h and is kept, the second gives 156h and
                        // is kept, and the third gives 164h and is rejected.
                        if (reponse.PlannedHoursToWorkTicksFromMonth.TicksToTimeSpan()
                            < currentHoursToWorkNorm + totalDurationOfPatternPeriod)
                        {
                            _logger.LogWarning(
                                "Can't edit schedule. Blocked by billing period norm: {Day}, UserId: {UserId}",
                                date.ToString("yyyy-MM-dd"),
                                userId);

                            _errorMessages.Add($"Can't edit schedule. Blocked by billing period norm.");

                            continue;
                        }
                    }

                    // Permission is checked for the requesting user, not for the user being
                    // scheduled.
                    var canEditResult = await _scheduleRepository.CanEditSchedule(
                        date,
                        _currentUserService.UserId!,
                        companyId);

                    if (canEditResult == false)
                    {
                        _logger.LogWarning(
                            "Can't edit schedule. Permission denied: {Day}, UserId: {UserId}",
                            date.ToString("yyyy-MM-dd"),
                            userId);
                        _errorMessages.Add($"Can't edit schedule. Permission denied.");
                        continue;
                    }

                    // Any blocked entry on this single day for the user rejects the date.
                    if ((await _calendarDayRepository.GetBlockedDates(
                        companyId,
                        date,
                        date,
                        userId,
                        cancellationToken))
                        .Count > 0)
                    {
                        var day = date.ToString("yyyy-MM-dd");

                        _logger.LogWarning(
                            "Can't edit schedule. Blocked by overtime or overtime collect user application: {Day}, UserId: {UserId}",
                            day,
                            userId);

                        _errorMessages.Add("Can't edit schedule. Blocked by overtime or overtime collect user application.");
                        continue;
                    }


                    // The new assignment ranks one above the priority already stored for this user
                    // and date, or one above the fallback priority when nothing is stored.
                    int priority = usersActualPatterns.TryGetValue(userId, out var userPatterns)
                        ? (userPatterns
                            .GetValueOrDefault(date, DefaultPatternPriorityDate).Priority) : DefaultPatternPriorityDate.Priority;

                    // Reached only after all checks pass, so only accepted dates add to the
                    // month's total.
                    totalDurationsOfPatternPeriodByMonth[monthKey] = totalDurationOfPatternPeriod;

                    patternPeriodApplicationUsers.Add(new PatternPeriodApplicationUser(
                        offset: 0,
                        priority: priority + 1,
                        day: date,
                        userId: userId,
                        createdBy: requestedBy,
                        patternPeriod: patternPeriod,
                        userHasErpId: hasERPId));
                }
            }

            return patternPeriodApplicationUsers;
        }
    }
}
