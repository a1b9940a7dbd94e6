/*
 * Imports one company's batch of card-reader or email-matched entrance and exit events into
 * work-time entries. Events are sorted by time and matched to user cards, and their minutes may be
 * rounded against the day's schedule. An entrance creates a new entry after closing the user's
 * open break or exit entries. An exit closes an entry still open from today or from yesterday
 * within 16 hours, and may open a follow-on break or exit entry. The loop and the local close
 * functions share the pending lists addedRows, updatedRows and workTimeScheduleUpdateModels. After
 * the loop these are saved, the cache is reloaded, related applications are created, overtime is
 * recalculated, and ticket and schedule commands are sent.
 */
using System.Linq.Expressions;
using Application.Abstractions;
using Application.CaApplication.UserApplications.Queries.GetUserApplications;
using Application.CaApplication.WorkTimeSchedules.Commands.AddWorkTimeScheduleFromCardReader;
using Application.CaApplication.WorkTimeTickets.Commands.WorkTimeTicketCreateRange;
using Application.Core.BackgroundTasks;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Calendar.Common;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.WorkTimes;
using Hangfire;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

// ReSharper disable PossibleMultipleEnumeration

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository
{
    /// <summary>
    /// Metoda wykorzystywania w zadaniu tła
    /// </summary>
    /// <param name="disableRounds">Parametr tylko do debug'owania</param>
    /// <param name="allowAddEmptyEntrance">Parametr tylko do debug'owania, wykorzystywany tylko przy testach</param>
    [DisableConcurrentExecution(60)]
    public async Task<bool> AddWorkTimeRange(
        ICollection<IBackgroundWorkTimeModel> workTimes,
        Guid companyId,
        bool autoCloseOnEntrance,
        bool disableRounds = false,
        bool allowAddEmptyEntrance = false,
        bool disableMultipleWorkTimes = true,
        bool enableTicketLogs = false)
    {
        // An empty batch succeeds at once, before the company is set and before any query runs.
        if (workTimes.Count == 0)
            return true;

        // The company is set on the current-user service before any query or mediator call below.
        _currentUserService.SetCompanyId(companyId);

        // Order matters: an exit finds the entry that closes it in addedRows only if its entrance
        // was processed earlier in this loop, so events must run in time order.
        workTimes = workTimes.OrderBy(c => c.DateTime).ToList();
        // Local start time of the run; new and changed rows carry DateTime.Now stamps, so the
        // queries after the loop use this to pick out every row created or modified since.
        var taskStartDate = DateTime.Now;

        // One event per distinct non-empty card id, compared case-insensitively, so "AB1" and
        // "ab1" count once; only these are used to load the cards.
        var emailImports = workTimes.Where(c => !string.IsNullOrEmpty(c.CardId))
                                    .DistinctBy(x => x.CardId, StringComparer.InvariantCultureIgnoreCase)
                                    .ToList();

        // In a batch that is not made up only of email models, an email model among the distinct
        // card events means a mixed batch; it is logged and nothing is imported.
        if (!workTimes.All(x => x is BackgroundWorkTimeEmailModel))
        {
            if (emailImports.Any(x => x is BackgroundWorkTimeEmailModel))
            {
                _logger.LogWarning($"There is some missed import caused by used email and card models");
                return false;
            }

            // Card-reader batches need the cached HR component that holds the users' card numbers.
            // Without one, the method returns false.
            if (_cacheManager.HrComponentCache.GetCache().FirstOrDefault(c => c.Name == Constants.HrElements.UserCardElementName()) == null)
                return false;
        }

        // FirstAsync throws if the company row is missing; its default time type is given to every
        // entry this run creates from an entrance or an exit.
        var defaultWorkTimeType = (await _context.Companies.Select(c => new { c.Id, c.DefaultWorkTimeType }).FirstAsync(c => c.Id == companyId)).DefaultWorkTimeType;

        // May be null; every later read falls back to false for the private-exit switch.
        var workTimeConfiguration = (await _context.WorkTimeConfigurations
            .Select(c => new
            {
                c.CompanyId,
                c.PrivateExitApplicationSwitch
            })
            .FirstOrDefaultAsync(c => c.CompanyId == companyId));

        // If none of the batch's card ids match a card, the run ends with true and writes nothing.
        var cards = await _userRepository.GetUserCards(emailImports, companyId);

        if (cards.Count == 0)
            return true;

        // Automatic change detection is off while the loop edits tracked entries; their changes
        // are picked up only by the explicit DetectChanges calls later and inside CloseOpen.
        _context.ChangeTracker.AutoDetectChangesEnabled = false;
        // FirstAsync throws if no user named "importer" exists; its id is written on every
        // change-history record made here.
        var user = await _context.Users.FirstAsync(c => c.UserName == "importer");

        // New entries wait here unattached to the context until after the loop, and later events
        // of the batch search this list before the database.
        List<WorkTime> addedRows = [];
        // Tracked entries loaded from the database and changed by an exit; they are saved with the
        // context, not added.
        List<WorkTime> updatedRows = [];
        // Card-reader schedule updates, sent one by one as commands once everything is saved.
        List<WorkTimeScheduleUpdateModel> workTimeScheduleUpdateModels = [];
        // Key holds user, exact timestamp and direction, so only events with identical values
        // share a lookup of rounding options.
        Dictionary<(string UserId, DateTime Date, bool Exit), List<ScheduleRoundingUserOptions>> roundingsCache = [];

        // Future events are dropped after the cards are loaded; the ticket log at the end also
        // uses this filtered list.
        workTimes = workTimes.Where(c => c.DateTime <= DateTime.Now).ToList();

        foreach (var row in workTimes)
        {
            // The card is resolved by id and event time; an event with no matching card is logged
            // and skipped.
            var userCard = cards.GetUserCard(row.CardId, row.DateTime);
            if (userCard == null)
            {
                _logger.LogWarning("user card '{@workTimeCardId}' not found", row.CardId);
                continue;
            }

            // Seconds are dropped: an event at 07:58:42 is handled as 07:58.
            var time = row.DateTime;
            TimeSpan? originalTimeSpan = null;
            var hour = new TimeSpan(time.Hour, time.Minute, 0);

            var roundingCacheKey = (userCard.UserId, time, row.Exit);

            // Rounding options are loaded by direction: Entrance options for entrances, Exit
            // options for exits.
            if (!roundingsCache.TryGetValue(roundingCacheKey, out var roundingSettings))
            {
                roundingSettings = await _roundingOptionsProvider.GetOptionsAsync(companyId, userCard.UserId, time, row.Exit ? ScheduleRoundingType.Exit : ScheduleRoundingType.Entrance);
                roundingsCache[roundingCacheKey] = roundingSettings;
            }

            // The user's calendar day can be null, or can lack a start or end; then no rounding
            // happens.
            var scheduleOutput = await _calendarDayService.Get(time, userCard.UserId, companyId);
            // Entrances round against the schedule start and exits against the schedule end. The
            // first option for which Round reports a change wins, and originalTimeSpan keeps the
            // unrounded minute time.
            if (roundingSettings.Count > 0)
            {
                if (!row.Exit && scheduleOutput?.ScheduleStart is not null)
                {
                    foreach (var rounding in roundingSettings)
                    {

                        // With disableRounds, Round is still evaluated but its result is ignored,
                        // so hour and originalTimeSpan stay unchanged.
                        if (Round(scheduleOutput.ScheduleStart.Value.TimeOfDay, hour, rounding.Type, rounding.Step, out var roundedHour) && !disableRounds)
                        {
                            originalTimeSpan = new TimeSpan(time.Hour, time.Minute, 0);
                            hour = roundedHour;
                            break;
                        }
                    }
                }

                if (row.Exit && scheduleOutput?.ScheduleEnd is not null)
                {
                    foreach (var rounding in roundingSettings)
                    {
                        if (Round(scheduleOutput.ScheduleEnd.Value.TimeOfDay, hour, rounding.Type, rounding.Step, out var roundedHour) && !disableRounds)
                        {
                            originalTimeSpan = new TimeSpan(time.Hour, time.Minute, 0);
                            hour = roundedHour;
                            break;
                        }
                    }
                }
            }

            // Entrance branch: builds a new entry unless the day or the start is already taken.
            if (!row.Exit)
            {
                // dodaj
                var workTimeDate = row.DateTime.Date;
                // The entrance moment is the event's date plus the possibly rounded hour.
                var startDate = hour.AddDateTime(workTimeDate);

                // Runs before the same-day check, so an open entry is auto-closed even when this
                // entrance is then skipped.
                await CloseOpenWorkTimesOnEntrance(userCard.UserId, startDate);

                // With multiple entries disabled, any entry of the user on that day, pending or
                // stored, makes the entrance a no-op, and the break and exit closers below are not
                // run.
                if (disableMultipleWorkTimes)
                {
                    Expression<Func<WorkTime, bool>> sameDayCondition = wt => wt.UserId == userCard.UserId
                                                                           && wt.Day.Date == workTimeDate
                                                                           && wt.CompanyId == companyId;

                    var sameDayExists = addedRows.Any(sameDayCondition.Compile())
                                        || await _context.WorkTimes.AnyAsync(sameDayCondition);

                    if (sameDayExists)
                        continue;
                }

                // Each open break, business, private or special exit entry of that day ends at
                // this entrance, so a return through the reader closes the absence it began.
                await CloseBreakHour(userCard.UserId, startDate);
                await CloseBusinessExit(userCard.UserId, startDate);
                await ClosePrivateExit(userCard.UserId, startDate);
                await CloseSpecialExit(userCard.UserId, startDate);

                // An entry started but not yet ended on the same day, pending or stored, blocks a
                // new entrance.
                Expression<Func<WorkTime, bool>> openWorkTimeCondition = wt => wt.UserId == userCard.UserId
                                                                            && wt.StartDate != null
                                                                            && wt.EndDate == null
                                                                            && wt.Day.Date == workTimeDate
                                                                            && wt.CompanyId == companyId;

                var openWorkTimeExists = addedRows.Any(openWorkTimeCondition.Compile())
                                         || await _context.WorkTimes.AnyAsync(openWorkTimeCondition);

                // allowAddEmptyEntrance skips both this check and the exact-start check below.
                if (!openWorkTimeExists || allowAddEmptyEntrance)
                {
                    // Only the database is checked for an entry with exactly this start.
                    var entranceExists = await _context.WorkTimes
                        .AnyAsync(c => c.UserId == userCard.UserId
                                    && c.StartDate == startDate
                                    && c.Day.Date == workTimeDate
                                    && c.CompanyId == companyId);

                    if (!entranceExists || allowAddEmptyEntrance)
                    {
                        // StartDateOriginal is set only when rounding changed the time; the entry
                        // stays pending until the AddRange after the loop.
                        var workTimeSpanAdd = new WorkTime
                        {
                            UserId = userCard.UserId,
                            Day = workTimeDate,
                            StartDate = startDate,
                            StartDateOriginal = originalTimeSpan?.AddDateTime(workTimeDate),
                            TimeType = defaultWorkTimeType,
                            CompanyId = companyId,
                            LastModified = DateTime.Now,
                            Origin = WorkTimeOrigin.CardReader,
                            StartDeviceId = row.DeviceId,
                            StartDeviceName = row.DeviceName,
                        };

                        workTimeSpanAdd.ChangeHistories.Add(new WorkTimeChangeHistory()
                        {
                            EntranceAfter = hour,
                            OriginalEntrance = originalTimeSpan,
                            UserId = user.Id
                        });

                        addedRows.Add(workTimeSpanAdd);


                        // Schedule updates are queued only for events that carry a reader device
                        // id.
                        if (!string.IsNullOrWhiteSpace(row.DeviceId))
                        {
                            workTimeScheduleUpdateModels.Add(new WorkTimeScheduleUpdateModel()
                            {
                                Exit = row.Exit,
                                WorkTime = workTimeSpanAdd,
                                CardReaderId = row.DeviceId,
                                CardReaderName = row.DeviceName,
                                UserId = userCard.UserId,
                                DateTime = workTimeDate
                            });
                        }
                    }
                }
                else
                {
                    // An entrance while an entry is already open adds no row but still queues a
                    // schedule update without an entry.
                    if (!string.IsNullOrWhiteSpace(row.DeviceId))
                    {
                        workTimeScheduleUpdateModels.Add(new WorkTimeScheduleUpdateModel()
                        {
                            Exit = row.Exit,
                            DateTime = workTimeDate,
                            UserId = userCard.UserId,
                            CardReaderId = row.DeviceId,
                            CardReaderName = row.DeviceName
                        });
                    }
                }
            }
            else
            {
                // aktualizuj
                var workTimeDate = row.DateTime.Date;
                // Yesterday is searched too so a night shift that began before midnight can be
                // closed by a morning exit.
                var workTimeDateYesterday = workTimeDate.AddDays(-1);
                // The exit moment is the event's date plus the possibly rounded hour.
                var endDate = row.DateTime.Date.Add(hour);

                // Pending rows from addedRows are saved by the AddRange later, so only stored
                // entries need to go into updatedRows.
                var updateTimeSpan = true;

                //sprawdź czy w tym roboczym obszarze nie ma juz wpisu wejścia - generalnie wykorzystywane z poziomu wykrywacza obecności
                var workTimeSpanAddedBeforeCurrentItem = addedRows
                   .FirstOrDefault(c => c.UserId == userCard.UserId
                      && c.Day == workTimeDate
                      && c.StartDate < endDate
                      && c.EndDate == null
                      && c.CompanyId == companyId);

                if (workTimeSpanAddedBeforeCurrentItem == null)
                {
                    workTimeSpanAddedBeforeCurrentItem = addedRows
                       .FirstOrDefault(c => c.UserId == userCard.UserId
                          && c.Day == workTimeDateYesterday
                          && c.StartDate < endDate
                          && c.EndDate == null
                          && c.CompanyId == companyId);
                    if (workTimeSpanAddedBeforeCurrentItem is not null)
                    {
                        // Example: entrance yesterday 22:00 and exit today 06:00 gives 8 hours and
                        // is closed; entrance yesterday 08:00 and exit today 06:00 gives 22 hours
                        // and is ignored.
                        if (endDate - workTimeSpanAddedBeforeCurrentItem.StartDate!.Value > TimeSpan.FromHours(16))
                        {
                            // dni wpisu nie powinny się wydłużać o więcej niż 16 godzin. jeśli jest to większa lista, to nie dotyczy tego dnia
                            workTimeSpanAddedBeforeCurrentItem = null;
                        }
                    }
                }

                // A pending match is edited in place and is saved with the new rows.
                if (workTimeSpanAddedBeforeCurrentItem != null)
                {
                    updateTimeSpan = false;
                }
                else
                {
                    // With no pending match, stored open entries with a start are searched, today
                    // first, then yesterday under the same 16-hour cap.
                    workTimeSpanAddedBeforeCurrentItem = await _context.WorkTimes
                        .FirstOrDefaultAsync(c => c.UserId == userCard.UserId
                                               && c.Day.Date == workTimeDate
                                               && c.StartDate < endDate
                                               && c.EndDate == null
                                               && c.StartDate != null
                                               && c.CompanyId == companyId);

                    if (workTimeSpanAddedBeforeCurrentItem == null)
                    {
                        workTimeSpanAddedBeforeCurrentItem = await _context.WorkTimes
                            .FirstOrDefaultAsync(c => c.UserId == userCard.UserId
                                                   && c.Day.Date == workTimeDateYesterday
                                                   && c.StartDate < endDate
                                                   && c.EndDate == null
                                                   && c.StartDate != null
                                                   && c.CompanyId == companyId);

                        if (workTimeSpanAddedBeforeCurrentItem is not null)
                        {
                            if (endDate - workTimeSpanAddedBeforeCurrentItem.StartDate!.Value > TimeSpan.FromHours(16))
                            {
                                // dni wpisu nie powinny się wydłużać o więcej niż 16 godzin. jeśli jest to większa lista, to nie dotyczy tego dnia
                                workTimeSpanAddedBeforeCurrentItem = null;
                            }
                        }
                    }
                }

                //ustaw tylko, gdy w bazie nie ma wpisu obejmującego ten zakres
                if (disableMultipleWorkTimes && workTimeSpanAddedBeforeCurrentItem == null)
                {
                    // With multiple entries disabled and no open entry found, the exit sets the
                    // end of the user's first entry that day, pending or stored, even one that
                    // already has an end.
                    Expression<Func<WorkTime, bool>> sameDayCondition = wt => wt.UserId == userCard.UserId
                                                                           && wt.Day.Date == workTimeDate
                                                                           && wt.CompanyId == companyId;

                    var existingWorkTime = addedRows.FirstOrDefault(sameDayCondition.Compile());
                    // A pending row is saved through AddRange, so only a row loaded from the
                    // database is flagged for updatedRows.
                    updateTimeSpan = existingWorkTime == null;

                    if (existingWorkTime == null)
                    {
                        existingWorkTime = await _context.WorkTimes.FirstOrDefaultAsync(sameDayCondition);
                        updateTimeSpan = true;
                    }

                    if (existingWorkTime != null)
                    {
                        existingWorkTime.EndDate = endDate;
                        // Set only when rounding changed the exit; otherwise any earlier original
                        // end is cleared.
                        existingWorkTime.EndDateOriginal = originalTimeSpan?.AddDateTime(workTimeDate);
                        existingWorkTime.LastModified = DateTime.Now;
                        existingWorkTime.EndDeviceId = row.DeviceId;
                        existingWorkTime.EndDeviceName = row.DeviceName;

                        existingWorkTime.ChangeHistories.Add(new WorkTimeChangeHistory()
                        {
                            EntranceBefore = existingWorkTime.StartDate?.TimeOfDay,
                            EntranceAfter = existingWorkTime.StartDate?.TimeOfDay,
                            ExitAfter = hour,
                            OriginalExit = originalTimeSpan,
                            UserId = user.Id
                        });

                        // Receives the day's schedule and the company's private-exit switch, false
                        // when there is no configuration.
                        ValidateTimeType(existingWorkTime, scheduleOutput, workTimeConfiguration?.PrivateExitApplicationSwitch ?? false);

                        if (updateTimeSpan)
                            updatedRows.Add(existingWorkTime);

                        if (!string.IsNullOrWhiteSpace(row.DeviceId))
                        {
                            workTimeScheduleUpdateModels.Add(new WorkTimeScheduleUpdateModel()
                            {
                                Exit = row.Exit,
                                DateTime = workTimeDate,
                                WorkTime = existingWorkTime,
                                CardReaderId = row.DeviceId,
                                CardReaderName = row.DeviceName,
                                UserId = userCard.UserId
                            });
                        }
                    }
                }
                else if (workTimeSpanAddedBeforeCurrentItem != null || allowAddEmptyEntrance)
                {
                    // Only allowAddEmptyEntrance gets here without an open entry; it creates an
                    // exit-only row with no start.
                    if (workTimeSpanAddedBeforeCurrentItem == null)
                    {
                        workTimeSpanAddedBeforeCurrentItem = new WorkTime
                        {
                            UserId = userCard.UserId,
                            Day = workTimeDate,
                            TimeType = defaultWorkTimeType,
                            CompanyId = companyId,
                            Origin = WorkTimeOrigin.CardReader
                        };

                        addedRows.Add(workTimeSpanAddedBeforeCurrentItem);
                    }

                    workTimeSpanAddedBeforeCurrentItem.ChangeHistories.Add(new WorkTimeChangeHistory()
                    {
                        EntranceBefore = workTimeSpanAddedBeforeCurrentItem.StartDate?.TimeOfDay,
                        EntranceAfter = workTimeSpanAddedBeforeCurrentItem.StartDate?.TimeOfDay,
                        ExitAfter = hour,
                        OriginalExit = originalTimeSpan,
                        UserId = user.Id
                    });

                    workTimeSpanAddedBeforeCurrentItem.EndDeviceId = row.DeviceId;
                    workTimeSpanAddedBeforeCurrentItem.EndDeviceName = row.DeviceName;
                    workTimeSpanAddedBeforeCurrentItem.EndDate = endDate;
                    workTimeSpanAddedBeforeCurrentItem.EndDateOriginal = originalTimeSpan?.AddDateTime(workTimeDate);
                    workTimeSpanAddedBeforeCurrentItem.LastModified = DateTime.Now;
                    // A changed entry is marked as not synchronized with the ERP system.
                    workTimeSpanAddedBeforeCurrentItem.SynchronizedWithErp = false;

                    ValidateTimeType(workTimeSpanAddedBeforeCurrentItem, scheduleOutput, workTimeConfiguration?.PrivateExitApplicationSwitch ?? false);

                    if (updateTimeSpan)
                        updatedRows.Add(workTimeSpanAddedBeforeCurrentItem);

                    if (!string.IsNullOrWhiteSpace(row.DeviceId))
                    {
                        workTimeScheduleUpdateModels.Add(new WorkTimeScheduleUpdateModel()
                        {
                            Exit = row.Exit,
                            WorkTime = workTimeSpanAddedBeforeCurrentItem,
                            DateTime = workTimeDate,
                            CardReaderId = row.DeviceId,
                            CardReaderName = row.DeviceName,
                            UserId = userCard.UserId
                        });
                    }
                }

                // In the branch that closes existingWorkTime this variable is still null, so a
                // follow-on entry can start only from an entry closed in the branch above.
                if (workTimeSpanAddedBeforeCurrentItem?.EndDate != null
                    && (row.BreakHour || row.BusinessExit || row.PrivateExit || row.SpecialExit))
                {
                    // Looks for the user's applications on that day, including delegations and
                    // ignoring rejected ones, with dates as yyyy-MM-dd.
                    var applications = await _mediator.Send(new GetUserApplicationsQuery()
                    {
                        FilterUserId = workTimeSpanAddedBeforeCurrentItem.UserId,
                        FilterStartDate = workTimeSpanAddedBeforeCurrentItem.Day.ToString("yyyy-MM-dd"),
                        FilterEndDate = workTimeSpanAddedBeforeCurrentItem.Day.ToString("yyyy-MM-dd"),
                        FilterDelegation = true,
                        FilterIgnoreRejected = true,
                        CompanyId = companyId
                    });

                    // With no application, an open entry starts at the exit time; flags are
                    // checked in order break, business, private, special, so an exit at 12:00
                    // flagged as break opens a BreakHour entry from 12:00 that the next entrance
                    // closes.
                    if (applications.Count == 0)
                    {
                        addedRows.Add(new WorkTime()
                        {
                            Day = workTimeSpanAddedBeforeCurrentItem.Day,
                            Origin = workTimeSpanAddedBeforeCurrentItem.Origin,
                            CompanyId = workTimeSpanAddedBeforeCurrentItem.CompanyId,
                            StartDate = workTimeSpanAddedBeforeCurrentItem.EndDate,
                            UserId = workTimeSpanAddedBeforeCurrentItem.UserId,
                            LastModified = DateTime.Now,
                            TimeType = row.BreakHour ? WorkTimeType.BreakHour
                                : row.BusinessExit ? WorkTimeType.BusinessExit
                                : row.PrivateExit ? WorkTimeType.PrivateExit
                                : WorkTimeType.SpecialExit
                        });
                    }
                }
            }
        }

        // Re-enables tracking and detects the edits made to tracked entries during the loop.
        _context.ChangeTracker.AutoDetectChangesEnabled = true;
        _context.ChangeTracker.DetectChanges();

        if (addedRows.Count > 0)
        {
            // Cached entries from the earliest new day onward are enough for the duplicate filter
            // below.
            var minDate = addedRows.Select(x => x.Day).Min();

            var workTimesFromCache = _workTimeCache.GetCache()
                                                   .Where(c => c.CompanyId == companyId)
                                                   .Where(x => x.Date >= minDate)
                                                   .ToList();

            //usuwamy wszystkie wpisy które znajdują na bazie (nie chcemy tworzyć wpisów które już istnieją)
            addedRows.RemoveAll(workTime => workTimesFromCache.Any(db => db.UserId == workTime.UserId
                                                                      && db.CompanyId == workTime.CompanyId
                                                                      && db.Date == workTime.Day
                                                                      && (workTime.StartDate != null && db.Entrance == workTime.StartDate || db.Exit != null && db.Exit == workTime.EndDate)));

            // Pending rows are attached only now; this save also writes the tracked edits already
            // detected.
            await _context.WorkTimes.AddRangeAsync(addedRows);

            await _context.SaveChangesAsync();

            // Reloads into the cache the entries created or modified since the run started.
            await _workTimeCache.LoadByCondition(workTime => workTime.Created >= taskStartDate || workTime.LastModified >= taskStartDate, _context);
        }

        // Updates are saved on their own when no new rows were added, and any remaining changes
        // are written here.
        _context.ChangeTracker.DetectChanges();

        if (updatedRows.Count > 0)
        {
            await _context.SaveChangesAsync();

            await _workTimeCache.LoadByCondition(workTime => workTime.Created >= taskStartDate || workTime.LastModified >= taskStartDate, _context);
        }

        // Completes the unit of work with the run start and the Calendar and Ca cache types.
        await _unitOfWork.CompleteAsync(taskStartDate, CacheType.Calendar, CacheType.Ca);

        _context.ChangeTracker.DetectChanges();

        // New rows first, then changed ones; the second completion below writes what these calls
        // produce.
        await CreateRelatedApplications(addedRows);
        await CreateRelatedApplications(updatedRows);

        _context.ChangeTracker.DetectChanges();
        _context.ChangeTracker.AutoDetectChangesEnabled = true;

        await _unitOfWork.CompleteAsync(taskStartDate, CacheType.Calendar, CacheType.Ca);

        // Selects every company entry created or modified since the run started, not only those
        // from this batch.
        var groupedQuery = _context.WorkTimes
                            .Where(workTime => workTime.CompanyId == companyId)
                            .Where(workTime => workTime.Created >= taskStartDate || workTime.LastModified >= taskStartDate);

        var commandQuery = groupedQuery.Select(workTime => new
        {
            workTime.UserId,
            workTime.StartDate
        });

        var result = await commandQuery.ToListAsync();
        if (result.Any())
        {
            // Entries without a start count as today for the recalculated range.
            var minDate = result.Min(c => c.StartDate ?? DateTime.Today);
            var maxDate = result.Max(c => c.StartDate ?? DateTime.Today);
            var userIds = result.Select(c => c.UserId).Distinct().ToList();

            // For more than 2000 users null is passed instead of the list.
            if (userIds.Count > 2000)
                userIds = null;

            await _overtimeManager.Calculate(minDate, maxDate, companyId, userIds);
        }

        if (enableTicketLogs)
        {
            // The ticket type is Entrance for entrances; exits map by flag in the order break,
            // business, private, special, and otherwise plain Exit.
            var command = new WorkTimeTicketCreateRangeCommand(workTimes.Select(x => new WorkTimeTicketCreateRangeArg
                {
                    CardId = x.CardId,
                    DateTime = x.DateTime,
                    Type = x.Exit
                        ? x.BreakHour ? WorkTimeTicketType.Break
                        : x.BusinessExit ? WorkTimeTicketType.BusinessExit
                        : x.PrivateExit ? WorkTimeTicketType.PrivateExit
                        : x.SpecialExit ? WorkTimeTicketType.SpecialExit
                        : WorkTimeTicketType.Exit
                        : WorkTimeTicketType.Entrance
                })
                .ToList());

            await _mediator.Send(command);
        }

        // The projection is lazy and runs in the loop below, after all saves, so WorkTimeId is
        // read from the saved entries.
        var schedules = workTimeScheduleUpdateModels.Select(x => new AddWorkTimeScheduleFromCardReaderCommand
        {
            WorkTimeId = x.WorkTime?.Id,
            Exit = x.Exit,
            ReaderId = x.CardReaderId,
            ReaderName = x.CardReaderName,
            Day = x.DateTime,
            UserId = x.UserId,
            AutoClose = x.AutoClose
        });

        // Commands are sent one after another, each awaited.
        foreach (var item in schedules)
        {
            await _mediator.Send(item);
        }

        // Returns true even when events were skipped for a missing card or an existing entry.
        return true;

        // Ends the user's entry that is still open on the day of the entrance: of the given kind,
        // or, with no kind, any entry started before it. A pending row of this run is closed first;
        // otherwise the stored entry is closed and saved at once. An entry closed with no kind (the
        // auto-close) gets a schedule update with AutoClose, which recalculates its remaining time.
        async Task CloseOpen(string userId, DateTime closeDate, WorkTimeType? type)
        {
            // The same predicate serves the in-memory lists and the database query; with no kind
            // it matches entries started before the close time, with a kind it matches that type
            // regardless of start.
            Expression<Func<WorkTime, bool>> predicate = wt => wt.UserId == userId
                                                               && wt.Day.Date == closeDate.Date
                                                               && wt.EndDate == null
                                                               && wt.CompanyId == companyId
                                                               && (type == null ? wt.StartDate < closeDate : wt.TimeType == type);
            // A pending row gets only its end here, with no LastModified, and is saved with the
            // rest after the loop.
            var pending = addedRows.FirstOrDefault(predicate.Compile()) ?? updatedRows.FirstOrDefault(predicate.Compile());
            if (pending is not null)
            {
                pending.EndDate = closeDate;
                if (type == null)
                    workTimeScheduleUpdateModels.Add(new WorkTimeScheduleUpdateModel { WorkTime = pending, UserId = userId, AutoClose = true });
                return;
            }

            var stored = await _context.WorkTimes.FirstOrDefaultAsync(predicate);
            if (stored is null)
                return;

            stored.EndDate = closeDate;
            stored.LastModified = DateTime.Now;
            // Detection must be forced because automatic detection is off; this save also writes
            // any other change already made to tracked entries.
            _context.ChangeTracker.DetectChanges();
            await _context.SaveChangesAsync();
            if (type == null)
                workTimeScheduleUpdateModels.Add(new WorkTimeScheduleUpdateModel { WorkTime = stored, UserId = userId, AutoClose = true });
        }

        // Auto-close runs only when the caller enabled autoCloseOnEntrance.
        Task CloseOpenWorkTimesOnEntrance(string userId, DateTime closeDate)
            => autoCloseOnEntrance ? CloseOpen(userId, closeDate, null) : Task.CompletedTask;

        // Each typed closer ends at most one open entry of its kind per entrance, pending first,
        // then stored.
        Task CloseBreakHour(string userId, DateTime closeDate) => CloseOpen(userId, closeDate, WorkTimeType.BreakHour);

        Task CloseBusinessExit(string userId, DateTime closeDate) => CloseOpen(userId, closeDate, WorkTimeType.BusinessExit);

        Task ClosePrivateExit(string userId, DateTime closeDate) => CloseOpen(userId, closeDate, WorkTimeType.PrivateExit);

        Task CloseSpecialExit(string userId, DateTime closeDate) => CloseOpen(userId, closeDate, WorkTimeType.SpecialExit);
    }

    /// <summary>
    /// The import of card-reader events that the reader imports call; it runs AddWorkTimeRange.
    /// </summary>
    public Task<bool> RunBackgroundTask(ICollection<IBackgroundWorkTimeModel> workTimes, Guid companyId, bool allowAddEmptyEntrance = false,
        bool disableMultipleWorkTimes = false, bool disableRounds = false, bool enableTicketLogs = false, bool autoCloseOnEntrance = false)
        => AddWorkTimeRange(workTimes, companyId, autoCloseOnEntrance, disableRounds, allowAddEmptyEntrance, disableMultipleWorkTimes, enableTicketLogs);
}
