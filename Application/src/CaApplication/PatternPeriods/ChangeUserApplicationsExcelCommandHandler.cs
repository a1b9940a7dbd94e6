/*
 * Imports per-card schedules of day events as user applications. Each row's card number is
 * resolved to a user the caller may manage. Consecutive days with the same known event code are
 * merged into one run. Each run that does not already exist is created through a MediatR command
 * and counted in the returned report. For every day of such a run, a day pattern assignment is
 * queued when the named work period exists, and all queued assignments are saved in one commit
 * after every row is processed.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Models.Dto;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.CaApplication.Common.Models;
using Application.CaApplication.UserApplications.Commands;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Domain.TempAbstractions.Messaging;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.PatternPeriods;

/// <summary>
/// Handles the import command; all state lives in locals of Handle, so the injected services are
/// shared only as dependencies.
/// </summary>
internal sealed class ChangeUserApplicationsExcelCommandHandler(
    IAppDbContext context,
    IRepositoryWrapper repository,
    ICache cache,
    IScheduleRepository scheduleRepository,
    IHrComponentRepository hrComponentRepository,
    IApplicationRepository applicationRepository,
    ICalendarRepository calendarRepository,
    ICacheService<Domain.Application, ApplicationBase> applicationCache,
    ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache,
    ILogger<ChangeUserApplicationsExcelCommandHandler> logger,
    ISepLogger sepLogger,
    ICurrentUserService currentUserService,
    ISender sender)
    : ICommandHandler<ChangeUserApplicationsExcelCommand, ImportReportModel>
{
    /// <summary>
    /// Returns a success result even when entries fail; failures are reported through the report's
    /// issues, rows and FailedEntries rather than through the Result.
    /// </summary>
    public async Task<Result<ImportReportModel>> Handle(ChangeUserApplicationsExcelCommand request,
        CancellationToken cancellationToken)
    {
        // Measured only for the final information log.
        var stopWatch = new Stopwatch();
        stopWatch.Start();

        var items = request.Data;
        // TotalEntries counts every schedule entry, including blank and unknown codes, so it can
        // exceed ImportedEntries plus FailedEntries.
        var report = new ImportReportModel
        {
            Summary = { TotalUsers = items.Count, TotalEntries = items.Sum(x => x.Schedule.Count) }
        };
        // A set, so a user with several imported runs is counted once in UsersWithAnyImport.
        var usersWithAnyImport = new HashSet<string>();

        var (companyId, myId) = currentUserService.GetCompanyAndUserIdOrThrow();

        var patternPeriodApplicationUsersToAdd = new List<PatternPeriodApplicationUser>();
        // Empty card numbers and repeats are dropped before the single card lookup.
        var cardUsers = items
            .Where(c => !string.IsNullOrEmpty(c.RcpCardNumber))
            .Select(c => c.RcpCardNumber)
            .Distinct()
            .ToList();
        // Cards are resolved as of today, not as of the imported days.
        var usersWorkCards =
            await scheduleRepository.GetUsersCards(cardUsers, Domain.Helpers.Constants.HrElements.UserCardElementName(), companyId,
                DateTime.Today);
        
        // Start hour of every generated pattern period; the end is this plus the user's work time,
        // e.g. 8 + 8 gives 08:00–16:00.
        const int hours = 8;

        // Callers with the admin view may touch any user of the company's structure; others only
        // users of their own structure.
        var canViewWholeStructure = currentUserService.CanApplicationAdminView();
        var myself = cache.FindUser(myId);
        var userStructure = repository.User.BuildUserStructure(companyId, myself);
        
        var structureUsers = canViewWholeStructure
            ? cache.GetStructureUsers(companyId).Select(c => c.Id).ToList()
            : userStructure.GetUserIds(true, true);

        // Card users outside the allowed structure are dropped here, so their rows later fail as
        // unauthorized; the caller's own id is always allowed.
        var userIds = usersWorkCards.Select(c => c.UserId).Where(c => myId == c || structureUsers.Contains(c)).ToList();
        
        // The current time is added to both the minimum and the maximum lists, so Min and Max
        // never run on an empty list and the range always contains now. For example, if every
        // event lies last month, maxDate is today.
        var importPeriodDate = DateTime.Now.ToUnixTimestamp();
        
        // Rows with an empty schedule are skipped because Min and Max on an empty sequence would
        // throw.
        var rangeImportDates = items.Where(c=>c.Schedule.Count!=0).Select(item => new
            {
                MinDay = item.Schedule.Select(c => c.Day).Min(),
                MaxDay = item.Schedule.Select(c => c.Day).Max()
            })
            .ToList();

        var minPeriodDay = rangeImportDates.Select(c => c.MinDay).ToList();
        minPeriodDay.Add(importPeriodDate);

        var maxPeriodDay = rangeImportDates.Select(c => c.MaxDay).ToList();
        maxPeriodDay.Add(importPeriodDate);

        var minDate = minPeriodDay.Min().ToDateTime();
        var maxDate = maxPeriodDay.Max().ToDateTime();

        // Not filtered by permission, so the query below may load assignments of users whose rows
        // will be rejected.
        var userIdsFromCards = usersWorkCards.Select(x => x.UserId).ToList();
        
        // Loads existing pattern assignments overlapping [minDate, maxDate]; a missing EndDate
        // counts as open-ended. Only the fields needed for the per-day priority lookup are
        // selected.
        var patternPeriodApplicationUsersInImportRange = await context.PatternPeriodApplicationUser
            .Where(c => c.PatternPeriod.CompanyId == companyId
                        && userIdsFromCards.Contains(c.UserId)
                        && c.StartDate <= maxDate
                        && (!c.EndDate.HasValue || c.EndDate >= minDate))
            .Select(c => new
            {
                c.UserId, c.Priority, c.StartDate, c.EndDate
            }).ToListAsync(cancellationToken);


        // All application definitions of the company; an event code maps to one through
        // ImportScheduleName, and the first match wins.
        var allAplications = applicationCache.GetCache().GetByCompanyId(companyId).ToList();
        // Existing user applications for those definitions, used by IsApplicationExist to skip
        // runs already present.
        var existApplicationsForApplicationIds = userApplicationCache.GetCache().GetByDefinitions(allAplications).ToList();


        // Non-temporary pattern days and periods are loaded once, untracked, and handed to every
        // SetPeriodPatternByName call.
        var exists = await context.PatternDays
            .AsNoTracking()
            .Where(c => c.CompanyId == companyId && !c.Temp && !c.ErpTemp)
            .ToListAsync(cancellationToken);

        var patternPeriods = await context.PatternPeriods
            .AsNoTracking()
            .Where(c => c.CompanyId == companyId && !c.Temp && !c.ErpTemp)
            .ToListAsync(cancellationToken);
        // When no period has this exact name, applications are still created but no pattern
        // assignments are queued.
        var periodToUpdate = patternPeriods.FirstOrDefault(c => c.Name == "Dzień roboczy 8 godz.");

        foreach (var item in items)
        {
            // A card with no user, or a user outside userIds, fails the whole row and adds all its
            // entries to FailedEntries.
            var userId = usersWorkCards.Find(u => u.CardId == item.RcpCardNumber)?.UserId ?? "";
            if (string.IsNullOrEmpty(userId) || !userIds.Contains(userId))
            {
                AddErrorIssue(report, "invalid_or_unauthorized_card",
                    "Nie znaleziono pracownika dla karty lub brak uprawnień: " + item.RcpCardNumber,
                    item.RcpCardNumber, failedEntriesIncrement: item.Schedule.Count);
                continue;
            }

            // Run state for this row: DateTime.MinValue means unset. index is the 1-based position
            // of the current entry.
            var startDate = DateTime.MinValue;
            var endDate = DateTime.MinValue;
            var previousDay = DateTime.MinValue;
            var previousCode = "";
            var index = 1;
            // 1-based position of the last entry whose code maps to a definition, or 0 when none
            // does. For codes [A, blank, unknown, A] this gives max(1, 0, 0, 4) = 4.
            var lastCodedIndex = item.Schedule
                .Select((e, i) => !string.IsNullOrWhiteSpace(e.EventCode) && allAplications.Any(c => c.ImportScheduleName == e.EventCode) ? i + 1 : 0)
                .DefaultIfEmpty(0).Max();

            // Trace for days 1, 2, 3 coded A and day 5 coded B: day 5 sets endDate to day 3 and
            // saves A for days 1–3, then starts B at day 5. Day 5 is also the last coded index, so
            // B is saved for day 5 alone.
            foreach (var calendarEvent in item.Schedule)
            {
                // Blank entries leave previousDay and previousCode untouched, so only the day gap
                // between coded entries breaks a run.
                if (string.IsNullOrWhiteSpace(calendarEvent.EventCode))
                {
                    index++;
                    continue;
                }

                // Unknown codes are reported per entry and, like blanks, do not update previousDay
                // or previousCode.
                var application = allAplications.FirstOrDefault(c => c.ImportScheduleName == calendarEvent.EventCode);
                if (application == null)
                {
                    AddErrorIssue(report, "unknown_event_code", "Nieznany kod wniosku: " + calendarEvent.EventCode,
                        item.RcpCardNumber, calendarEvent.Day, newValue: calendarEvent.EventCode);
                    index++;
                    continue;
                }

                // Prints are queried once for every known coded entry and attached to the
                // definition object before it is used.
                var printings = await context.ApplicationPrints
                    .Where(x => x.ApplicationId == application.Id).ToListAsync(cancellationToken: cancellationToken);

                application.ApplicationPrints = printings;

                // Only the first known entry of the row sets the start here; later runs are
                // started after a save.
                if (startDate == DateTime.MinValue)
                {
                    startDate = calendarEvent.Day.ToDateTime();
                }

                // A gap of more than one day between the previous event day and this one, or a
                // change of code, closes the current run at the previous day; consecutive days
                // with the same code only extend it.
                if (previousDay != DateTime.MinValue && ((calendarEvent.Day.ToDateTime() - previousDay).Days > 1 || calendarEvent.EventCode != previousCode))
                {
                    endDate = previousDay;
                }

                // Both bounds are set only after a gap or a change of code was seen, so the
                // finished run is saved here and a new run starts from the current day.
                if (startDate != DateTime.MinValue && endDate != DateTime.MinValue)
                {
                    // The finished run belongs to previousCode, because the current entry already
                    // starts the next run.
                    var runApplication = allAplications.First(c => c.ImportScheduleName == previousCode);
                    // A run that already exists is skipped with no report row or issue, yet the
                    // run state below is still reset.
                    if (!applicationRepository.IsApplicationExist(existApplicationsForApplicationIds, runApplication.Id,
                            startDate, endDate, userId))
                    {
                        // The value comes back as text; anything that does not parse as a double
                        // falls back to 8 hours.
                        var time = await hrComponentRepository.GetHrComponentValue(userId, companyId, 15000,
                            14995, startDate);
                        if (!double.TryParse(time, out var workTime))
                        {
                            workTime = 8;
                        }

                        var currentDay = startDate;
                        var startPatternTimePeriod = TimeSpan.FromHours(hours);
                        var endPatternTimePeriod = TimeSpan.FromHours(hours + workTime);

                        // Walks the run day by day, with both bounds included.
                        while (currentDay <= endDate)
                        {
                            if (periodToUpdate != null)
                            {
                                // The priority is the highest priority among the user's existing
                                // assignments covering that day, or 0. For example, overlaps with
                                // priorities 2 and 5 give 5. Queued assignments are not added to
                                // this list, so they never raise it.
                                var applicationPeriods = patternPeriodApplicationUsersInImportRange.Where(c => c.UserId == userId)
                                    .Where(c => c.StartDate <= currentDay && (c.EndDate ?? currentDay) >= currentDay).ToList();

                                var priority = 0;
                                if (applicationPeriods.Count > 0)
                                {
                                    priority = applicationPeriods.MaxBy(o => o.Priority)?.Priority ?? 0;
                                }

                                // Called once per day with identical arguments; a null result
                                // queues nothing for that day.
                                var changeableApplicaiton = await scheduleRepository.SetPeriodPatternByName(companyId,
                                    periodToUpdate.ErpId,
                                    startPatternTimePeriod, endPatternTimePeriod, periodToUpdate.Name,
                                    false,
                                    patternPeriods, exists);

                                if (changeableApplicaiton != null)
                                {
                                    // The last argument is true only when the cached user has a
                                    // foreign id for this company; an unknown user gives false.
                                    var patternPeriodApplicationUser = new PatternPeriodApplicationUser(0, priority, currentDay,
                                        userId,
                                        myId, changeableApplicaiton,
                                        cache.FindUser(userId)?.ForeignIds
                                            .Any(foreignId => foreignId.CompanyId == companyId) ?? false);
                                    patternPeriodApplicationUsersToAdd.Add(patternPeriodApplicationUser);
                                }
                            }

                            currentDay = currentDay.AddDays(1);
                        }

                        var applicationResource = new CreateUserApplicationResource()
                        {
                            OwnerId = userId,
                            StartDate = startDate.ToUnixTimestamp(),
                            EndDate = endDate.ToUnixTimestamp(),
                            Substantiation = "",
                            ApplicationId = runApplication.Id,
                            CreatedBy = myId
                        };

                        // Guards against an end before the start by collapsing the range to the
                        // start day.
                        if (applicationResource.EndDate < applicationResource.StartDate)
                        {
                            applicationResource.EndDate = applicationResource.StartDate;
                        }

                        try
                        {
                            // A failed result is turned into an exception so that the single catch
                            // handles both failure paths. Each failure logs to both loggers and
                            // counts as one failed entry.
                            var result = await sender.Send(new CreateUserApplicationCommand(applicationResource), cancellationToken);
                            if (result.Failed)
                            {
                                throw new UserApplicationException(result.FirstError);
                            }

                            usersWithAnyImport.Add(userId);
                            report.Summary.ImportedEntries++;
                            AddSuccessRow(report, item.RcpCardNumber, startDate, endDate, previousCode);
                        }
                        catch (Exception ex)
                        {
                            var applicationOwner = cache.FindUser(userId);
                            var logText = $"Błąd importu wniosku;{runApplication.Name};{applicationOwner?.DisplayName};{startDate:yyyy-MM-dd}-{endDate:yyyy-MM-dd};";
                            sepLogger.Error(myId, companyId, logText, "Import wniosków", OperationType.Create);
                            logger.LogError(ex, "Error while importing user application from excel");
                            AddErrorIssue(report, "server_processing_error", "Wystąpił błąd podczas tworzenia wniosku",
                                item.RcpCardNumber, calendarEvent.Day,
                                newValue: $"{previousCode}: {startDate:yyyy-MM-dd} -> {endDate:yyyy-MM-dd}",
                                failedEntriesIncrement: 1);
                        }
                    }

                    // The current entry opens the next run; clearing endDate stops the next entry
                    // from saving this run again.
                    startDate = calendarEvent.Day.ToDateTime();
                    endDate = DateTime.MinValue;
                    previousDay = DateTime.MinValue;
                }

                // index counts every schedule entry, including blank and unknown codes, so this
                // fires on the last entry of the row with a known code and saves the open run up
                // to this day.
                if (index == lastCodedIndex)
                {
                    if (startDate == DateTime.MinValue)
                    {
                        startDate = calendarEvent.Day.ToDateTime();
                    }

                    // The final run ends at this entry even when blank or unknown entries follow
                    // it.
                    var lastDay = calendarEvent.Day.ToDateTime();
                    if (!applicationRepository.IsApplicationExist(existApplicationsForApplicationIds, application.Id,
                            startDate, lastDay, userId))
                    {
                        var time = await hrComponentRepository.GetHrComponentValue(userId, companyId, 15000,
                            14995, startDate);
                        if (!double.TryParse(time, out var workTime))
                        {
                            workTime = 8;
                        }

                        var currentDay = startDate;
                        var startPatternTimePeriod = TimeSpan.FromHours(hours);
                        var endPatternTimePeriod = TimeSpan.FromHours(hours + workTime);

                        while (currentDay <= lastDay)
                        {
                            if (periodToUpdate != null)
                            {
                                var applicationPeriods = patternPeriodApplicationUsersInImportRange.Where(c => c.UserId == userId)
                                    .Where(c => c.StartDate <= currentDay && (c.EndDate ?? currentDay) >= currentDay).ToList();

                                var priority = 0;
                                if (applicationPeriods.Count > 0)
                                {
                                    priority = applicationPeriods.MaxBy(o => o.Priority)?.Priority ?? 0;
                                }

                                var changeableApplicaiton = await scheduleRepository.SetPeriodPatternByName(companyId,
                                    periodToUpdate.ErpId,
                                    startPatternTimePeriod, endPatternTimePeriod, periodToUpdate.Name,
                                    false,
                                    patternPeriods, exists);

                                if (changeableApplicaiton != null)
                                {
                                    var patternPeriodApplicationUser = new PatternPeriodApplicationUser(0, priority, currentDay,
                                        userId,
                                        myId, changeableApplicaiton,
                                        cache.FindUser(userId)?.ForeignIds
                                            .Any(foreignId => foreignId.CompanyId == companyId) ?? false);
                                    patternPeriodApplicationUsersToAdd.Add(patternPeriodApplicationUser);
                                }
                            }

                            currentDay = currentDay.AddDays(1);
                        }

                        var applicationResource = new CreateUserApplicationResource()
                        {
                            OwnerId = userId,
                            StartDate = startDate.ToUnixTimestamp(),
                            EndDate = calendarEvent.Day,
                            Substantiation = "",
                            ApplicationId = application.Id,
                            CreatedBy = myId
                        };

                        if (applicationResource.EndDate < applicationResource.StartDate)
                        {
                            applicationResource.EndDate = applicationResource.StartDate;
                        }

                        try
                        {
                            var result = await sender.Send(new CreateUserApplicationCommand(applicationResource), cancellationToken);
                            if (result.Failed)
                            {
                                throw new UserApplicationException(result.FirstError);
                            }

                            usersWithAnyImport.Add(userId);
                            report.Summary.ImportedEntries++;
                            AddSuccessRow(report, item.RcpCardNumber, startDate, lastDay, calendarEvent.EventCode);
                        }
                        catch (Exception ex)
                        {
                            var applicationOwner = cache.FindUser(userId);
                            var logText = $"Błąd importu wniosku;{application.Name};{applicationOwner?.DisplayName};{startDate:yyyy-MM-dd}-{lastDay:yyyy-MM-dd};";
                            sepLogger.Error(myId, companyId, logText, "Import wniosków", OperationType.Create);
                            logger.LogError(ex, "Error while importing user application from excel");
                            AddErrorIssue(report, "server_processing_error", "Wystąpił błąd podczas tworzenia wniosku",
                                item.RcpCardNumber, calendarEvent.Day,
                                newValue: $"{calendarEvent.EventCode}: {startDate:yyyy-MM-dd} -> {lastDay:yyyy-MM-dd}",
                                failedEntriesIncrement: 1);
                        }
                    }
                }

                // Recorded only for known codes; this is what the gap and code check compares
                // against on the next coded entry.
                previousDay = calendarEvent.Day.ToDateTime();
                previousCode = calendarEvent.EventCode;
                index++;
            }
        }

        // Applications were already created by the command above; only the pattern assignments
        // wait for this single commit. Listeners are notified only when something was added.
        if (patternPeriodApplicationUsersToAdd.Count > 0)
        {
            await context.PatternPeriodApplicationUser.AddRangeAsync(patternPeriodApplicationUsersToAdd,
                cancellationToken);

            await repository.Commit();

            await calendarRepository.NotifyDayPatternListeners(companyId);
        }

        report.Summary.UsersWithAnyImport = usersWithAnyImport.Count;
        // Skipped duplicate runs do not count as failures, so a row made only of existing runs
        // still succeeds.
        report.Success = report.Summary.FailedEntries == 0;

        // Logs the caller's display name and the elapsed milliseconds of the whole import.
        var user = cache.FindUser(myId);
        logger.LogInformation("[Command] [{UserDisplayName}] userApplication/import - {ElapsedMilliseconds}",
            user.DisplayName,
            stopWatch.ElapsedMilliseconds);
        return Result.Success(report);
    }

    /// <summary>
    /// Each error is recorded twice, as an issue and as an ERROR row. FailedEntries grows by
    /// failedEntriesIncrement, which is 1 by default and the row's entry count for a rejected card.
    /// </summary>
    private static void AddErrorIssue(
        ImportReportModel report,
        string code,
        string message,
        string rcpCardNumber,
        long? dayUnixMs = null,
        string? oldValue = null,
        string? newValue = null,
        int failedEntriesIncrement = 1)
    {
        report.Summary.FailedEntries += failedEntriesIncrement;
        report.Issues.Add(new ImportIssueModel
        {
            Code = code,
            Message = message,
            RcpCardNumber = rcpCardNumber,
            DayUnixMs = dayUnixMs,
            OldValue = oldValue,
            NewValue = newValue
        });
        report.Rows.Add(new ImportRowModel
        {
            Status = "ERROR",
            Message = message,
            RcpCardNumber = rcpCardNumber,
            DayUnixMs = dayUnixMs,
            OldValue = oldValue,
            NewValue = newValue
        });
    }

    private static void AddSuccessRow(
        ImportReportModel report,
        string rcpCardNumber,
        DateTime start,
        DateTime finish,
        string eventCode)
    {
        // An unset finish falls back to the start, so the row shows a single day.
        var effectiveFinish = finish == DateTime.MinValue ? start : finish;
        // A blank code is shown as "wniosek"; the row's DayUnixMs is the run's start.
        var newValue = $"{(string.IsNullOrWhiteSpace(eventCode) ? "wniosek" : eventCode)}: {start:yyyy-MM-dd} -> {effectiveFinish:yyyy-MM-dd}";
        report.Rows.Add(new ImportRowModel
        {
            Status = "OK",
            Message = "Zaimportowano poprawnie",
            RcpCardNumber = rcpCardNumber,
            DayUnixMs = start.ToUnixTimestamp(),
            NewValue = newValue
        });
    }
}
