/*
 * Synchronises schedule patterns with the ERP in both directions. ImportDefinitions pulls day and
 * periodic pattern definitions and merges them into the company's PatternDay and PatternPeriod
 * rows through ImportSchedulesDefinitions. For companies without UseKiPScheduleSyncV2, it then
 * imports per-user assignments through ImportUsersPatterns, sets each period's active flag from
 * the ERP ids, stamps the sync date and notifies listeners. V2 companies match patterns by content
 * instead of ERP id and stop after the definitions. ExportPatterns sends pending user assignments,
 * through ExportSchedulesCommand or by building ERP post models itself, and records the outcome
 * per assignment.
 */
using Application.Controllers.Resources;
using Application.Core.Authorization;
using Application.Core.Models;
using Application.Core.Repositories.Calendar;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Diagnostics;
using Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization;

namespace Infrastructure.Repositories;

internal sealed partial class CalendarRepository
{
    public async Task ImportDefinitions(Guid companyId, bool onlyDefinitions = false)
    {
        // FirstAsync throws when the company does not exist. A null ERP result ends the import
        // with nothing changed.
        var company = await _context.Companies.FirstAsync(c => c.Id == companyId);
        var result = await _erpService.GetPatternPeriodDefinitions(company);
        if (result is null)
            return;

        var sw = new Stopwatch();
        sw.Start();
        sw.Restart();
        _logger.LogInformation("[START] ImportPeriodPatterns");

        var patternPeriodsFromDb = await ImportSchedulesDefinitions(company, result.DayPatterns, result.PeriodicPatterns,
            result.WorkTypes);

        sw.Stop();
        _logger.LogInformation($"[STOP] ImportPeriodPatterns {sw.ElapsedMilliseconds} milliseconds");
        await _context.SaveChangesAsync();
        // For V2 companies the call ends here: no user assignments, no active-flag pass, no sync
        // date and no notification.
        if (company.UseKiPScheduleSyncV2)
            return;

        if (!onlyDefinitions)
        {
            sw.Restart();
            _logger.LogInformation("[START] ImportUsersPatterns");
            await ImportUsersPatterns(company, patternPeriodsFromDb);
            sw.Stop();
            _logger.LogInformation($"[STOP] ImportUsersPatterns {sw.ElapsedMilliseconds} milliseconds");
            await _context.SaveChangesAsync();
        }

        sw.Restart();
        _logger.LogInformation("[START] patternPeriods set active flag");
        var patternPeriods = patternPeriodsFromDb;
        // Day and periodic ERP ids are merged, so a period counts as present in the ERP when its
        // ErpId appears in either list.
        var erpIds = result.DayPatterns.Select(c => c.PatternId).ToList();
        erpIds.AddRange(result.PeriodicPatterns.Select(c => c.PatternId));

        // On this non-V2 path every period was either loaded with an ErpId or created with one, so
        // ErpId!.Value holds. Example: active period 5 and inactive period 7, with ERP ids [7]:
        // period 5 is deactivated and period 7 activated.
        foreach (var patternPeriod in patternPeriods.Where(c => c.IsActive).Where(c => !erpIds.Contains(c.ErpId!.Value)))
        {
            patternPeriod.IsActive = false;
            _logger.LogInformation($"{patternPeriod.Name} - deactivated.");
        }

        foreach (var item in patternPeriods.Where(c => !c.IsActive)
                     .Join(erpIds, up => up.ErpId!.Value, id => id, (up, id) => up).ToArray())
        {
            item.IsActive = true;
            _logger.LogInformation($"{item.Name} - activated.");
        }

        // The sync date is stamped only after a full non-V2 run, and saved together with the
        // active flags.
        company.LastSynchronizationScheduleDate = DateTime.Now;
        await _context.SaveChangesAsync();
        _logger.LogInformation($"[STOP] patternPeriods set active flag: {sw.ElapsedMilliseconds}");

        // Listeners are told only after the save, so a client that reloads on the signal reads the
        // new state.
        await NotifyDayPatternListeners(companyId);
    }

    private async Task<List<PatternPeriod>> ImportSchedulesDefinitions(
        Company company,
        List<WorkTimeDayPatternDefinition> dayPatternDefs,
        List<WorkTimePeriodicPatternDefinition> periodicPatternDefs,
        List<WorkTimeTypeDefinition> workTypesDefs)
    {
        // maxTime is one tick short of a day. A day definition with any start or finish outside 0
        // to maxTime is skipped as a whole.
        var maxTime = TimeSpan.FromDays(1).Add(-TimeSpan.FromTicks(1));
        var skipErpId = company.UseKiPScheduleSyncV2;
        // Temp rows are never matched. In V2 mode, rows without an ErpId are loaded too, because
        // matching there is by content.
        var patternDaysFromDb = await _context.PatternDays
            .Include(x => x.TimeDefinitions)
            .Where(x => x.CompanyId == company.Id && !x.Temp && (skipErpId || x.ErpId.HasValue))
            .ToListAsync();

        // Maps each content hash to the shortcut of the first pattern with that hash, so a newly
        // created pattern reuses the shortcut of an identical existing one.
        var patternDaysFromDbCache = patternDaysFromDb.DistinctBy(x => x.GetHashCode())
            .ToDictionary(x => x.GetHashCode(), x => x.UniqueShortcut);

        var patternPeriodsFromDb = await _context.PatternPeriods.Include(x => x.Days)
            .Where(x => x.CompanyId == company.Id && !x.Temp && (skipErpId || x.ErpId.HasValue))
            .ToListAsync();
        // Used only in V2 mode: maps each ERP pattern id to the matched or created PatternDay.
        // SetPatternDayId reads it for the periodic patterns below.
        var dayPatternByErpId = skipErpId ? new Dictionary<int, PatternDay>() : null;
        foreach (var definition in dayPatternDefs)
        {
            if (!string.IsNullOrWhiteSpace(definition.Name))
            {
                if (definition.WorkTime.Any(x =>
                    x.StartTime > maxTime || x.StartTime < TimeSpan.Zero || x.FinishTime > maxTime ||
                    x.FinishTime < TimeSpan.Zero))
                    continue;

                // Ticks are set from the work type definitions, and the definition is trimmed,
                // before it is compared or imported.
                definition.WorkTime.ForEach(w => w.SetWorkTimeTicks(workTypesDefs));
                definition.Trim();

                if (skipErpId)
                {
                    var candidateDay = new PatternDay
                    {
                        CompanyId = company.Id,
                        ErpTemp = definition.Temp
                    };
                    candidateDay.ImportValues(definition);
                    // Equals compares content. patternDaysFromDb also receives days created
                    // earlier in this loop, so a later identical definition can match one of them.
                    var matchedDay = patternDaysFromDb.FirstOrDefault(c => c.Equals(candidateDay));
                    if (matchedDay is not null)
                    {
                        dayPatternByErpId![definition.PatternId] = matchedDay;
                    }
                    else
                    {
                        // The shortcut lookup tries the plain hash first, then the hash of
                        // ErpTempShallowClone(false).
                        if (patternDaysFromDbCache.TryGetValue(candidateDay.GetHashCode(), out string? shortcut) ||
                            patternDaysFromDbCache.TryGetValue(candidateDay.ErpTempShallowClone(false).GetHashCode(), out shortcut))
                            candidateDay.UniqueShortcut = shortcut;

                        _context.PatternDays.Add(candidateDay);
                        patternDaysFromDb.Add(candidateDay);
                        dayPatternByErpId![definition.PatternId] = candidateDay;
                    }
                }
                else
                {
                    // Non-V2 mode matches by ErpId. An existing day is updated in place by
                    // ImportDayPattern; otherwise a new day is created.
                    var pattern = patternDaysFromDb.FirstOrDefault(c => c.ErpId == definition.PatternId);
                    if (pattern is not null)
                    {
                        ImportDayPattern(definition, pattern);
                    }
                    else
                    {
                        var dayPattern = new PatternDay
                        {
                            CompanyId = company.Id, ErpId = definition.PatternId, ErpTemp = definition.Temp
                        };
                        dayPattern.ImportValues(definition);
                        if (patternDaysFromDbCache.TryGetValue(dayPattern.GetHashCode(), out string? shortcut) ||
                            patternDaysFromDbCache.TryGetValue(dayPattern.ErpTempShallowClone(false).GetHashCode(),
                                out shortcut))
                            dayPattern.UniqueShortcut = shortcut;

                        _context.PatternDays.Add(dayPattern);
                        patternDaysFromDb.Add(dayPattern);
                        // Every new ERP day pattern also gets a one-day PatternPeriod with the
                        // same ErpId at Index 0. ImportUsersPatterns tells these apart from
                        // periodic ones by Days.Count == 1.
                        var patternPeriod = new PatternPeriod
                        {
                            CompanyId = company.Id,
                            Name = dayPattern.Name,
                            CreatedDate = DateTime.Now,
                            IsActive = true,
                            ErpId = definition.PatternId,
                            ErpTemp = dayPattern.ErpTemp,
                            Days = new List<PatternPeriodPatternDay>(1)
                            {
                                new()
                                {
                                    Index = 0, Guid = Guid.NewGuid(), PatternDay = dayPattern
                                }
                            }
                        };
                        patternPeriod.CalculateHashFromAggregate();
                        _context.PatternPeriods.Add(patternPeriod);
                        patternPeriodsFromDb.Add(patternPeriod);
                    }
                }
            }
        }


        foreach (var periodicPatternErp in periodicPatternDefs)
        {
            if (!string.IsNullOrWhiteSpace(periodicPatternErp.Name))
            {
                periodicPatternErp.Trim();
                if (skipErpId)
                {
                    // V2 mode imports only periodic patterns with more than one day pattern. It
                    // adds one only when no loaded or newly added period equals it, and never
                    // updates existing periods.
                    if (periodicPatternErp.DayPatterns.Count > 1)
                    {
                        periodicPatternErp.DayPatterns.ForEach(w => w.SetPatternDayId(dayPatternByErpId!));
                        var candidatePeriod = new PatternPeriod
                        {
                            CompanyId = company.Id, IsActive = true, CreatedDate = DateTime.Now
                        };
                        candidatePeriod.ImportValues(periodicPatternErp);
                        if (!patternPeriodsFromDb.Any(c => c.Equals(candidatePeriod)))
                        {
                            candidatePeriod.CalculateHashFromAggregate();
                            _context.PatternPeriods.Add(candidatePeriod);
                            patternPeriodsFromDb.Add(candidatePeriod);
                        }
                    }
                }
                else
                {
                    // Day references are resolved against the full day list, days created above
                    // included, before the period is compared or created.
                    periodicPatternErp.DayPatterns.ForEach(w => w.SetPatternDayId(patternDaysFromDb));
                    var patternPeriod =
                        patternPeriodsFromDb.FirstOrDefault(c => c.ErpId == periodicPatternErp.PatternId);

                    if (patternPeriod == null)
                    {
                        var pattern = new PatternPeriod
                        {
                            CompanyId = company.Id,
                            ErpId = periodicPatternErp.PatternId,
                            IsActive = true,
                            CreatedDate = DateTime.Now
                        };
                        pattern.ImportValues(periodicPatternErp);
                        pattern.CalculateHashFromAggregate();
                        _context.PatternPeriods.Add(pattern);
                        patternPeriodsFromDb.Add(pattern);
                    }
                    else
                    {
                        UpdatePeriodPattern(periodicPatternErp, patternPeriod);
                    }
                }
            }
        }

        // Saving here writes the new days and periods before ImportUsersPatterns links assignments
        // to their Id.
        await _context.SaveChangesAsync();
        return patternPeriodsFromDb;

        // Re-imports values into the period with target's Id only when the ERP definition differs
        // from the stored period.
        void UpdatePeriodPattern(WorkTimePeriodicPatternDefinition source, PatternPeriod target)
        {
            if (target.EqualsKiPDefinition(source))
                return;

            var pattern = patternPeriodsFromDb.FirstOrDefault(x => x.Id == target.Id);
            if (pattern is null)
                return;

            pattern.ImportValues(source);
        }
    }

    /// <summary>
    /// Sorts the raw ERP offset into 256-wide bands numbered 0 to 6; for example, 600 gives 2.
    /// Zero, negatives, values below 256 and anything from 1792 up give 0. The band number is then
    /// converted by MapOffsetFromDayOfWeek.
    /// </summary>
    private int MapOffset(int offset)
    {
        if (offset == 0)
            return 0;

        var flags = 0;
        if (offset is >= 256 and < 512)
            flags = 1;
        if (offset is >= 512 and < 768)
            flags = 2;
        if (offset is >= 768 and < 1024)
            flags = 3;
        if (offset is >= 1024 and < 1280)
            flags = 4;
        if (offset is >= 1280 and < 1536)
            flags = 5;
        if (offset is >= 1536 and < 1792)
            flags = 6;
        if (offset >= 1792)
            flags = 0;

        return flags.MapOffsetFromDayOfWeek();
    }

    public async Task ImportUsersPatterns(Company company, IReadOnlyCollection<PatternPeriod> patternPeriods)
    {
        // A null instance list ends the import without changes.
        var instances = await _erpService.GetPatternPeriodInstances(company);
        if (instances is null)
            return;
        var patternPeriodsFromDb = patternPeriods;
        // Loads the company's existing assignments, projected with the period's ErpId for the
        // duplicate checks, highest priority and newest first.
        var patternPeriodApplicationUsers = await _context.PatternPeriodApplicationUser.Where(c => c.PatternPeriod.CompanyId == company.Id)
            .Select(c => new PatternPeriodApplicationUserShortModel
            {
                UserId = c.UserId,
                InstanceId = c.InstanceId,
                ErpId = c.PatternPeriod.ErpId,
                StartDate = c.StartDate,
                EndDate = c.EndDate,
                Priority = c.Priority,
                CreatedDate = c.CreatedDate,
                GlobalEndDate = c.GlobalEndDate,
                GlobalStartDate = c.GlobalStartDate,
                Offset = c.Offset
            })
            .OrderByDescending(x => x.Priority)
            .ThenByDescending(x => x.CreatedDate)
            .ToListAsync();

        // One-day periods are the wrappers created for ERP day patterns; all others are matched
        // against periodic instances.
        var dayPatternErps = patternPeriodsFromDb.Where(c => c.Days.Count == 1).ToList();
        var periodicPatternErps = patternPeriodsFromDb.Where(c => c.Days.Count != 1).ToList();
        foreach (var workTimeModel in instances)
        {
            // The employee comes from the first day pattern, or else the first periodic pattern.
            // An instance with neither, or whose employee is not cached for this company, is
            // skipped.
            int? erpEmployeeId = null;
            if (workTimeModel.DayPatterns.Count > 0)
                erpEmployeeId = workTimeModel.DayPatterns[0].EmployeeId;
            else if (workTimeModel.PeriodicPatterns.Count > 0)
                erpEmployeeId = workTimeModel.PeriodicPatterns[0].EmployeeId;

            if (!erpEmployeeId.HasValue) continue;

            var user = _cache.TryFind(erpEmployeeId.Value, company.Id);
            if (user is null) continue;

            // upas is built before this user's additions, so it holds only assignments that were
            // already stored.
            var upas = patternPeriodApplicationUsers.Where(c => c.UserId == user.Id).ToList();
            foreach (var dayPattern in workTimeModel.DayPatterns)
            {
                var patternPeriod = dayPatternErps.FirstOrDefault(c => c.ErpId == dayPattern.PatternId);
                // A pattern with no local period, or one equal to an existing assignment, adds
                // nothing.
                if (patternPeriod is null || upas.Any(c => c.EqualsOneDayPattern(dayPattern)))
                    continue;

                // Day-pattern assignments always get Offset 0 and no global dates.
                var patternPeriodApplicationUser = new PatternPeriodApplicationUser
                {
                    Guid = Guid.NewGuid(),
                    Priority = dayPattern.Priority,
                    Offset = 0,
                    UserId = user.Id,
                    EndDate = dayPattern.PatternFinishDate,
                    StartDate = dayPattern.PatternStartDate,
                    InstanceId = dayPattern.InstanceId,
                    CreatedDate = dayPattern.CreatedTime.ToDateTime(),
                    PatternPeriodId = patternPeriod.Id,
                };
                _context.PatternPeriodApplicationUser.Add(patternPeriodApplicationUser);
            }

            foreach (var periodic in workTimeModel.PeriodicPatterns)
            {
                var patternPeriod = periodicPatternErps.FirstOrDefault(c => c.ErpId == periodic.PatternId);
                // Periodic assignments are compared through MapOffset, the same mapping that is
                // stored below.
                if (patternPeriod is null || upas.Any(c => c.EqualsFewDaysPattern(periodic, MapOffset)))
                    continue;

                var patternPeriodApplicationUser = new PatternPeriodApplicationUser
                {
                    Guid = Guid.NewGuid(),
                    Priority = periodic.Priority,
                    Offset = MapOffset(periodic.Offset),
                    UserId = user.Id,
                    EndDate = periodic.PatternFinishDate,
                    StartDate = periodic.PatternStartDate,
                    InstanceId = periodic.InstanceId,
                    GlobalEndDate = periodic.GlobalPatternFinishDate,
                    GlobalStartDate = periodic.GlobalPatternStartDate,
                    CreatedDate = periodic.CreatedTime.ToDateTime(),
                    PatternPeriodId = patternPeriod.Id,
                };
                _context.PatternPeriodApplicationUser.Add(patternPeriodApplicationUser);
            }
        }

        // Runs only when both company settings are on. It removes ERP-linked assignments (those
        // with an InstanceId or status Wyslany) that end before the restrict date, and all
        // calendar days before that date.
        if (company.SchedulesRestrictStartDate.HasValue && company.SchedulesOldValuesAutoRemove)
        {
            var date = company.SchedulesRestrictStartDate.Value;
            var range = await _context.PatternPeriodApplicationUser
                .Where(c => c.PatternPeriod.CompanyId == company.Id && (c.InstanceId.HasValue || c.ErpStatus == ErpStatus.Wyslany))
                .Where(c => c.EndDate < date).ToListAsync();
            if (range.Count > 0)
            {
                _context.PatternPeriodApplicationUser.RemoveRange(range);
            }

            var days = await _context.CalendarDays.Where(c => c.CompanyId == company.Id).Where(c => c.Day < date)
                .ToListAsync();
            if (days.Count > 0)
            {
                _context.CalendarDays.RemoveRange(days);
            }
        }

        // New assignments and removals are committed together here.
        await _unitOfWork.CompleteAsync();
    }

    /// <summary>
    /// Sends schedule assignments awaiting sending to the ERP, at most 350 per call with the latest end dates
    /// first. Each result is recorded per assignment, and admins are e-mailed when any fail.
    /// </summary>
    public async Task<Result> ExportPatterns(Company company)
    {
        // Standard-distribution companies on the broker, or on the standard integrator with V2,
        // export through ExportSchedulesCommand over the company's sync period. Its result is
        // returned unchanged, after a failure is logged.
        if (ShouldUseNewImportMethod(company))
        {
            var (dateFrom, dateTo) = company.GetScheduleSyncDatePeriod();

            var result = await _mediator.Send(new ExportSchedulesCommand(company.Id, dateFrom, dateTo));

            if (result.Failed)
            {
                _logger.LogError(result.FirstError);
            }

            return result;
        }

        // Only the Guids are read first. The entities are then reloaded with User and grouped by
        // user, so each user sends one post model.
        var patternIdsToExport = await _context.PatternPeriodApplicationUser.Where(c => c.PatternPeriod.CompanyId == company.Id && c.ErpStatus == ErpStatus.OczekiwanieNaWysylke)
            .OrderByDescending(c => c.EndDate)
            .Take(350)
            .AsNoTracking()
            .Select(c => c.Guid)
            .ToListAsync();
        if (patternIdsToExport.Count == 0)
            return Result.Success();

        _logger.LogInformation("Start schedule export.");
        var userPatternRefs = await _context.PatternPeriodApplicationUser.Include(c => c.User).Where(c => patternIdsToExport.Contains(c.Guid)).AsAsyncEnumerable().ToLookupAsync(x => x.UserId);
        var patternPeriodIds = userPatternRefs.SelectMany(x =>
            x.Select(d => d.PatternPeriodId).Distinct());
        // Patterns are fetched once by id. An assignment whose pattern is missing or has no ErpId
        // fails below.
        var workPatterns = await _scheduleRepository.FindPatternsAsync(patternPeriodIds);
        var postValues = new List<WorkTimePostErpModel>();
        var f = new DateTime(2050, 1, 1);
        var patternKeys = new Dictionary<string, PatternPeriodApplicationUser>();
        foreach (var group in userPatternRefs)
        {
            var userId = group.Key;
            var user = _cache.FindUser(userId);
            var employeeId = user?.GetErpId(company.Id);
            var item = new WorkTimePostErpModel();

            foreach (var pattern in group)
            {
                // LastUpdateDate is set on every assignment that is tried, failed ones included.
                pattern.LastUpdateDate = DateTime.Now;

                // A missing user, ERP employee id, pattern or pattern ErpId marks the assignment
                // BladWyslania without sending it.
                if (user is null || employeeId is null || !workPatterns.TryGetValue(pattern.PatternPeriodId, out var cachePattern)
                    || cachePattern.ErpId is null)
                {
                    pattern.ErpStatus = ErpStatus.BladWyslania;
                    continue;
                }

                // Each assignment gets two fresh keys. The ERP echoes them back as EpGuId, which
                // is how the assignment is found again.
                var dayPatternKey = Guid.NewGuid().ToString();
                var periodicPatternKey = Guid.NewGuid().ToString();
                if (cachePattern.Days.Count == 1)
                {
                    // A one-day pattern with times is sent as explicit hour lines for each day of
                    // the assignment, not as a pattern reference.
                    if (cachePattern.Days.SelectMany(x => x.Times).Any())
                    {
                        foreach (var timeDefinition in cachePattern.Days.First().Times)
                        {
                            // Times are anchored to the start date. A finish not after the start
                            // crosses midnight: 22:00 to 06:00 finishes at 06:00 the next day.
                            var start = pattern.StartDate.Date.Add(timeDefinition.StartTime);
                            var finish = pattern.StartDate.Date.Add(timeDefinition.EndTime);
                            if (finish <= start)
                                finish = finish.AddDays(1);

                            // Without EndDate only the start day is expanded. Each line keeps the
                            // start day's times, shifted by the day's distance from the start.
                            var period = pattern.EndDate ?? pattern.StartDate;
                            foreach (var day in pattern.StartDate.EachDay(period))
                            {
                                item.Hours.Add(new WorkTimeHoursPatternErp(periodicPatternKey)
                                {
                                    EmployeeId = employeeId.Value,
                                    Day = day,
                                    StartTime = start + (day.Date - start.Date),
                                    FinishTime = finish + (day.Date - start.Date),
                                    WorkTimeType = timeDefinition.Name,
                                    Priority = pattern.Priority,
                                });
                            }
                        }
                    }
                    else
                    {
                        // A one-day pattern without times is sent by its ERP id; an open end uses
                        // the fixed date in f.
                        item.DayPatterns.Add(new WorkTimeDayPatternErp(dayPatternKey)
                        {
                            Priority = pattern.Priority,
                            EmployeeId = employeeId.Value,
                            PatternId = cachePattern.ErpId.Value,
                            PatternStartDate = pattern.StartDate,
                            PatternFinishDate = pattern.EndDate ?? f
                        });
                    }
                }
                else
                {
                    // Multi-day patterns carry the stored Offset and are keyed by dayPatternKey.
                    item.PeriodicPatterns.Add(new WorkTimePeriodicPatternErp(dayPatternKey)
                    {
                        Priority = pattern.Priority,
                        EmployeeId = employeeId.Value,
                        PatternId = cachePattern.ErpId.Value,
                        PatternStartDate = pattern.StartDate,
                        PatternFinishDate = pattern.EndDate ?? f,
                        Offset = pattern.Offset
                    });
                }

                // For one-day patterns both keys are registered, since hour lines come back under
                // periodicPatternKey and pattern lines under dayPatternKey.
                patternKeys.Add(dayPatternKey, pattern);
                if (cachePattern.Days.Count == 1)
                {
                    patternKeys.Add(periodicPatternKey, pattern);
                }
            }

            postValues.Add(item);
        }

        var response = await _erpService.PostCalendarPatterns(company, postValues);
        // With no response, the failed statuses and update dates set above are still committed
        // before failure is returned.
        if (response is null)
        {
            _logger.LogError("response == null");
            await _unitOfWork.CompleteAsync();
            return Result.Failure("Schedule export request to the ERP failed");
        }

        var failedPatterns = new List<PatternPeriodApplicationUser>();
        foreach (var erpPatterns in response)
        {
            foreach (var a in erpPatterns.Hours)
            {
                var patternPeriodApplicationUser = patternKeys[a.EpGuId];
                // An assignment sends an hour line per day and time; one refused line fails it, and
                // it is listed once.
                if (failedPatterns.Contains(patternPeriodApplicationUser))
                {
                    continue;
                }

                // Until a line is refused, each line overwrites status and error, so the latest
                // successful line's values remain.
                patternPeriodApplicationUser.ErpStatus = a.Status ? ErpStatus.Wyslany : ErpStatus.BladWyslania;
                patternPeriodApplicationUser.ErpError = a.Error;
                if (!a.Status)
                {
                    failedPatterns.Add(patternPeriodApplicationUser);
                }
            }

            foreach (var dayPattern in erpPatterns.DayPatterns)
            {
                // Keys are looked up as issued above; an EpGuId not in patternKeys throws
                // KeyNotFoundException.
                var patternPeriodApplicationUser = patternKeys[dayPattern.EpGuId];
                patternPeriodApplicationUser.ErpStatus = dayPattern.Status ? ErpStatus.Wyslany : ErpStatus.BladWyslania;
                patternPeriodApplicationUser.ErpError = dayPattern.Error;
                patternPeriodApplicationUser.InstanceId = dayPattern.InstanceId;
                // A zero ERP timestamp keeps the stored CreatedDate.
                patternPeriodApplicationUser.CreatedDate = dayPattern.CreatedTime != UnixTimestamp.Zero ? dayPattern.CreatedTime.ToDateTime() : patternPeriodApplicationUser.CreatedDate;
                if (!dayPattern.Status)
                {
                    failedPatterns.Add(patternPeriodApplicationUser);
                }
            }

            foreach (var periodicPattern in erpPatterns.PeriodicPatterns)
            {
                var patternPeriodApplicationUser = patternKeys[periodicPattern.EpGuId];
                patternPeriodApplicationUser.ErpStatus = periodicPattern.Status ? ErpStatus.Wyslany : ErpStatus.BladWyslania;
                patternPeriodApplicationUser.ErpError = periodicPattern.Error;
                patternPeriodApplicationUser.InstanceId = periodicPattern.InstanceId;
                // For periodic patterns, the ERP creation time is taken only on success with no
                // error text.
                if (periodicPattern.Status && string.IsNullOrEmpty(patternPeriodApplicationUser.ErpError))
                {
                    patternPeriodApplicationUser.CreatedDate = periodicPattern.CreatedTime != UnixTimestamp.Zero ? periodicPattern.CreatedTime.ToDateTime() : patternPeriodApplicationUser.CreatedDate;
                }
                if (!periodicPattern.Status)
                {
                    failedPatterns.Add(patternPeriodApplicationUser);
                }
            }
        }

        // Statuses are committed before the e-mail, so a failing notification does not lose them.
        await _unitOfWork.CompleteAsync();
        if (failedPatterns.Count > 0)
        {
            // Recipients are cached users, other than the one named admin, who belong to this
            // company and hold a role of this company granting the schedule-export error
            // notification.
            var att = _cache.GetUsers().Where(
                    c => c.UserName != "admin" &&
                         c.ApplicationRoleApplicationUser.Any(ur =>
                             ur.ApplicationRole.ApplicationRolePermission.Any(r =>
                                 r.ApplicationRole.CompanyId == company.Id &&
                                 r.IdentityRole.Name == AuthRoles.FindRoleName(AuthRoles.CanCalendarScheduleExportErrorEmailNotify, true))))
                .Where(c => c.ApplicationUserCompany.Any(com => com.CompanyId == company.Id))
                .Select(c => c.Id).ToList();
            await _emailService.SendFailedSchedulesExportNotification(_context, company.Id, failedPatterns, att);
        }

        _logger.LogInformation("Schedule export finished.");
        return Result.Success();
    }

    /// <summary>
    /// True for the standard ERP distribution with a broker integrator, or with the standard
    /// integrator when UseKiPScheduleSyncV2 is on.
    /// </summary>
    private bool ShouldUseNewImportMethod(Company company)
        => (_erpSystemSettings.Distribution == ErpDistribution.Standard && company.IntegratorType == IntegratorType.Broker)
           || (_erpSystemSettings.Distribution == ErpDistribution.Standard && company.IntegratorType == IntegratorType.Standard
               && company.UseKiPScheduleSyncV2);

    /// <summary>
    /// Leaves the day untouched when ERP updates are disabled for it or it already equals the
    /// definition. Otherwise it imports the values and copies the definition's Temp flag to every
    /// period linked through Periods.
    /// </summary>
    internal static void ImportDayPattern(Application.Core.Models.WorkTimeDayPatternDefinition source, PatternDay target)
    {
        if (target.DisableErpUpdate)
            return;

        if (target.EqualsKiPDefinition(source))
            return;

        target.ImportValues(source);
        foreach (var pp in target.Periods)
        {
            pp.PatternPeriod.ErpTemp = source.Temp;
        }
    }
}
