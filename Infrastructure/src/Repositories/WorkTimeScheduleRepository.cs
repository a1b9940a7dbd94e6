/*
 * Stores schedule rows that split a work time into component values, and builds settlement rows,
 * ERP export batches and quick dictionary entries from them. GetWorkTimeSchedulesForDxTable is the
 * central step. It reads schedules from the database, joins them with cached work times and users,
 * and works out how much worked time is still unbooked. From that it sets each work time's status,
 * then adds placeholder rows for work times that have no schedule yet. Export and the structure
 * view both read from it. The assign and update methods only change tracked entities on the shared
 * context, and only the dictionary method calls SaveChangesAsync, so callers must save.
 */
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid;
using Application.Core.Solid.Cache;
using Application.Core.Solid.WorkTimeSchedule;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.Hr;
using Domain.WorkTimes;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Collections;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Controllers.ViewModels;

namespace Infrastructure.Repositories;

/// <summary>
/// Keeps no state of its own besides the injected services; the EF context is shared by every
/// method, so entities loaded or added by one call stay tracked until the caller saves them.
/// </summary>
internal sealed class WorkTimeScheduleRepository(IErpService erpService, ICacheManager cacheManager, IAppDbContext context, ICache userCache, IUserRepository userRepository, IWorkTimeScheduleConfigurationRepository configurationRepository) : IWorkTimeScheduleRepository
{
    /// <summary>
    /// Converts a stored value into the form sent to the ERP. Number values are normalised by
    /// ValidateStringifyDecimal. Time-like fraction values are parsed as a time span and rewritten
    /// as decimal hours, so a value parsed as 1 hour 30 minutes becomes 1.5. Values that fail to
    /// parse, and values of any other type, are returned unchanged.
    /// </summary>
    public static string WorkTimeScheduleGetValue(string value, ComponentValueType type = ComponentValueType.Napis)
    {
        if (type == ComponentValueType.liczba)
        {
            value = value.ValidateStringifyDecimal();
        }

        if (type == ComponentValueType.UlamekJakoCzas)
        {
            var toTimeSpanOfDay = value.TryToTimeSpan();

            // ERP expects decimal values
            if (toTimeSpanOfDay != null)
            {
                double decimalTimetrack = toTimeSpanOfDay.Value.TotalHours;
                // InvariantCulture keeps a dot as the decimal separator whatever the server
                // culture is, giving 7.75 rather than 7,75.
                value = decimalTimetrack.ToString(CultureInfo.InvariantCulture).ValidateStringifyDecimal();
            }
        }

        return value;
    }

    /// <summary>
    /// Reverses WorkTimeScheduleGetValue for display. A time-like value that already contains ':'
    /// is returned as it is. A decimal-hours string such as 1.5 is parsed with the invariant
    /// culture and rendered by ToShortTime. Anything that does not parse falls through unchanged.
    /// </summary>
    public static string WorkTimeScheduleGetValueForView(string value, ComponentValueType type = ComponentValueType.Napis)
    {
        if (type == ComponentValueType.liczba)
        {
            value = value.ValidateStringifyDecimal();
        }

        if (type == ComponentValueType.UlamekJakoCzas)
        {
            if (value.IndexOf(':') != -1)
            {
                return value;
            }

            if (double.TryParse(value, CultureInfo.InvariantCulture, out var hours))
            {
                return hours.ToShortTime();
            }
        }

        return value;
    }

    /// <summary>
    /// This method will export data to the ERP service
    /// </summary>
    public async Task<bool> Export(Guid companyId)
    {
        // 1. Get work times since the first day of the previous month + filter by company id
        var tempDayStart = DateTime.Today;
        var tempStartDate = tempDayStart.GetFirstDayOfMonth().AddMonths(-1);

        // The rows include placeholders from SeedFakeData with status New; the Valid filter below
        // drops them, so only fully booked work times are exported.
        var data = await GetWorkTimeSchedulesForDxTable(companyId, tempStartDate);

        // A Valid row awaits upload unless every one of its schedules is already sent, so a work
        // time with one changed schedule is exported again with all its schedules.
        var workTimeIdsToExport = (from WorkTimeScheduleSettlementDxModel c in data where c.Status == WorkTimeScheduleSettlementDxModelStatus.Valid where c.ErpStatus == ErpStatus.OczekiwanieNaWysylke where c.CompanyId == companyId select c.WorkTimeId).ToList();

        if (workTimeIdsToExport.Count == 0)
        {
            return false;
        }

        // Get configuration
        var configuration = await context
             .WorkTimeScheduleConfigurations
             .Select(c => new
             {
                 c.CompanyId,
                 Elements = c.Elements.Select(el => new { el.TimeValidate, el.ElementId, el.ParentId }).ToList()
             })
             .FirstOrDefaultAsync(c => c.CompanyId == companyId);

        // Without a company configuration no value can be matched to its grouped component, so
        // nothing is sent.
        if (configuration == null)
        {
            return false;
        }

        // Element ids and parent ids are both loaded as components, because each exported value
        // needs its own component and the grouped parent that supplies the group name and Lp.
        // Duplicate ids do no harm in the Contains filter.
        var componentIds = new List<int>();
        foreach (var element in configuration.Elements)
        {
            if (element.ElementId != null)
            {
                componentIds.Add(element.ElementId.Value);
            }

            if (element.ParentId != null)
            {
                componentIds.Add(element.ParentId.Value);
            }
        }

        // AsSplitQuery loads the nested includes with separate SQL queries instead of one wide
        // join.
        var components = await context.HrComponents
            .Include(c => c.Parents)
            .ThenInclude(c => c.GroupedElement)
            .ThenInclude(c => c.Attributes)
            .Include(c => c.Attributes)
            .AsSplitQuery()
            .Where(c => componentIds.Contains(c.Id))
            .ToListAsync();

        var hrData = new List<HRData>();

        // Schedules are read with one query per work time id.
        foreach (var workTimeId in workTimeIdsToExport)
        {
            var schedules =
                await context
                .WorkTimeSchedules
                .Where(x => x.WorkTimeId == workTimeId)
                .Select(x =>
                    new
                    {
                        x.Id,
                        x.WorkTime.UserId,
                        x.WorkTime.StartDate,
                        x.WorkTime.EndDate,
                        Values = x.Values.Select(v =>
                            new
                            {
                                ElementId = v.HrComponentModelId,
                                v.Value,
                                DictionaryValue = v.HrComponentDictionaryValue!.Value
                            }).ToList()
                    })
                .ToListAsync();

            if (schedules.Count == 0)
            {
                continue;
            }

            // The user and ERP id are taken from the first schedule, since all schedules of one
            // work time share its WorkTime.UserId. Work times whose user has no ERP id for this
            // company are skipped.
            var schedule = schedules[0];
            var user = userCache.Find(schedule.UserId);
            var erpId = user?.GetErpId(companyId);

            if (erpId == null)
            {
                continue;
            }

            foreach (var timeRange in schedules)
            {
                if (timeRange == null || timeRange.StartDate == null || timeRange.EndDate == null)
                {
                    continue;
                }

                foreach (var value in timeRange.Values)
                {
                    // A value is exported only if its component, its configured parent, the
                    // grouped element of that parent and that element's Lp for this component can
                    // all be found; if any lookup fails, only that one value is dropped.
                    var component = components.FirstOrDefault(c => c.Id == value.ElementId);

                    if (component == null)
                    {
                        continue;
                    }

                    var componentParentId = configuration.Elements.FirstOrDefault(c => c.ElementId == value.ElementId)?.ParentId;

                    if (componentParentId == null)
                    {
                        continue;
                    }

                    var groupedComponent = component.Parents.FirstOrDefault(c => c.GroupedElementId == componentParentId.Value)?.GroupedElement;

                    if (groupedComponent == null)
                    {
                        continue;
                    }

                    var lp = groupedComponent.Attributes.FirstOrDefault(c => c.AttributeId == component.Id)?.Lp;

                    if (lp == null)
                    {
                        continue;
                    }

                    // The free-text Value takes precedence over the dictionary value. Start and
                    // end are cut to whole dates, and every package is sent as an Update.
                    var hrPackage = new HRData(timeRange.Id, erpId.Value, timeRange.StartDate.Value.Date, timeRange.EndDate.Value.Date, WorkTimeScheduleGetValue(value.Value ?? value.DictionaryValue, component.ValueType), component.Name, groupedComponent?.Name ?? string.Empty, lp.Value, HrDataOperationType.Update);
                    hrData.Add(hrPackage);
                }
            }
        }

        // FirstAsync throws if the company row is missing; it runs before the empty check, so this
        // also applies when there is nothing to send.
        var company = await context.Companies.FirstAsync(c => c.Id == companyId);

        // Returns true although nothing was sent, whereas having no candidate rows or no
        // configuration returns false.
        if (hrData.Count == 0)
        {
            return true;
        }

        // Each ERP call carries at most 500 packages; for example, 1203 packages are sent as 500,
        // 500 and 203.
        var chunks = ChunkData(hrData, 500);
        var responses = new List<HRDataResponse>();
        foreach (var chunk in chunks)
        {
            var response = await erpService.PostErpValue(company, chunk, HRComponentsValuesEndpoints.WorkTime);

            // A null response from one chunk is ignored and the remaining chunks are still posted.
            if (response != null)
            {
                responses.AddRange(response);
            }
        }

        // If no package succeeded the method returns false and leaves every schedule unchanged.
        if (responses.Where(c => c.Status).Select(c => c.LanreRexId).ToList().Count == 0)
        {
            return false;
        }

        // Loads all schedules of the exported work times as tracked entities, not only the ones
        // that came back successful.
        var exportedSchedules = await context.WorkTimeSchedules.Where(c => workTimeIdsToExport.Contains(c.WorkTimeId)).ToListAsync();

        foreach (var value in responses)
        {
            if (value.Status)
            {
                // First throws when a response carries an id that is not among the loaded
                // exportedSchedules; ids must come back unchanged from the ERP.
                exportedSchedules.First(c => c.Id == value.LanreRexId).ErpStatus = ErpStatus.Wyslany;
            }
        }

        // LastUpdateDate is stamped on every loaded schedule, sent or not; the method does not
        // save these changes itself.
        exportedSchedules.ForEach(c => c.LastUpdateDate = DateTime.Now);

        return true;
    }

    /// <summary>
    /// Adds a value to a component's dictionary through a quick action and links it to every
    /// restriction pattern of the company configuration. The component must belong to the company,
    /// have a dictionary and allow quick adds. The new value is saved first so it gets its database
    /// id, and then it is added to the patterns and saved again.
    /// </summary>
    public async Task<Result<int>> CreateNewWorkTimeScheduleDictionaryValue(Guid companyId, WorkTimeScheduleCreateDictionaryElementModel element)
    {

        var component = await context.HrComponents.Include(x => x.HrComponentDictionary)
        .ThenInclude(x => x!.Values)
        .FirstOrDefaultAsync(x => x.CompanyId == companyId && element.ElementId == x.Id && x.HrComponentDictionaryId != null && x.AllowQuickDictElementAdd);

        bool validationFailed = component is null;

        if (validationFailed)
        {
            return Result<int>.Failure(["The supplied element was not found or could not be extended using a quick action"]);
        }

        // Values were loaded through Include, so this check runs in memory with ordinal string
        // equality; "Abc" and "abc" count as different values.
        validationFailed = component!.HrComponentDictionary!.Values.Any(x => x.Value == element.Value);

        if (validationFailed)
        {
            return Result<int>.Failure(["Value of new dictionary element should be unique"]);
        }

        var dictionaryValueToAdd = new HrComponentDictionaryValue()
        {
            Value = element.Value,
        };

        component!.HrComponentDictionary!.Values.Add(dictionaryValueToAdd);

        try
        {
            // Zero affected rows is treated as a failure, and any exception is returned as a
            // failure carrying its message.
            var saveChangesResult = await context.SaveChangesAsync();

            if (saveChangesResult == 0)
            {
                return Result<int>.Failure(["Some problem occured while saving new dictionary value"]);
            }
        }
        catch (Exception e)
        {
            return Result<int>.Failure([e.Message]);
        }

        // EF fills in the generated id during the save above, which the pattern entries below
        // depend on.
        int newDictionaryValueId = dictionaryValueToAdd.Id;

        // Patterns are loaded with their whole tree because work type and attribute targets sit
        // below the projects.
        var patterns = await context.WorkTimeScheduleConfigurationElementRestrictionPatterns
            .Include(x => x.Projects)
            .ThenInclude(x => x.WorkTypes)
            .ThenInclude(x => x.Attributes)
            .Where(x => x.Configuration.CompanyId == companyId)
            .ToListAsync();

        foreach (var item in patterns)
        {
            // Project adds one entry per pattern, WorkType adds one per project of each pattern,
            // and Attribute adds one per work type of each project. For a pattern with 2 projects
            // of 3 work types each, that gives 1, 2 or 6 entries. Any other RestrictionType adds
            // nothing.
            switch (element.RestrictionType)
            {
                case RestrictionDestination.Project:
                    item.Projects.Add(new()
                    {
                        DictionaryValueId = newDictionaryValueId,
                    });
                    break;
                case RestrictionDestination.WorkType:
                    foreach (WorkTimeScheduleConfigurationElementRestrictionProject project in item.Projects)
                    {
                        project.WorkTypes.Add(new()
                        {
                            DictionaryValueId = newDictionaryValueId,
                        });
                    }
                    break;
                case RestrictionDestination.Attribute:
                    foreach (WorkTimeScheduleConfigurationElementRestrictionProject project in item.Projects)
                    {
                        foreach (WorkTimeScheduleConfigurationElementRestrictionWorkType workType in project.WorkTypes)
                        {
                            workType.Attributes.Add(new()
                            {
                                DictionaryValueId = newDictionaryValueId,
                            });
                        }
                    }
                    break;
            }
        }

        // The result of this second save is not checked. If it throws, the exception propagates
        // while the dictionary value from the first save stays stored.
        await context.SaveChangesAsync();

        return Result<int>.Success(newDictionaryValueId);
    }

    /// <summary>
    /// Splits the list into consecutive ranges of chunkSize, and the last range holds the
    /// remainder. An empty list gives no chunks.
    /// </summary>
    private List<List<HRData>> ChunkData(List<HRData> data, int chunkSize)
    {
        var list = new List<List<HRData>>();
        for (int i = 0; i < data.Count; i += chunkSize)
        {
            list.Add(data.GetRange(i, Math.Min(chunkSize, data.Count - i)));
        }
        return list;
    }

    /// <summary>
    /// Removes, from the rows the caller may see, the rows of company users who lack
    /// CanCalendarWorkTimeSchedule. Rows whose user could not be resolved have a null UserId and
    /// are kept.
    /// </summary>
    public async Task<List<WorkTimeScheduleSettlementDxModel>> GetByStructureSettlementDxModels(string userId, Guid companyId)
    {
        var data = await _GetByStructureSettlementDxModels(userId, companyId);

        List<string> usersWithNoPerm = userCache.GetUsersByCompany(companyId, false).Where(user => !user.InRole(companyId, userCache, AuthRoles.CanCalendarWorkTimeSchedule)).Select(c => c.Id).ToList();

        return data.Where(c => !usersWithNoPerm.Contains(c.UserId)).ToList();
    }

    /// <summary>
    /// Users with the admin view role get every company row. All other users get only the rows of
    /// users in their structure.
    /// </summary>
    private async Task<IEnumerable<WorkTimeScheduleSettlementDxModel>> _GetByStructureSettlementDxModels(string userId, Guid companyId)
    {
        var user = userCache.Find(userId);
        bool loadAll = userCache.Find(userId)!.InRole(companyId, userCache, AuthRoles.CanSettlementsWorkTimeScheduleAdminView);

        var data = await GetWorkTimeSchedulesForDxTable(companyId);

        if (!loadAll)
        {
            UserStructure structure = userRepository.BuildUserStructure(companyId, user, skipDisabled: true);
            List<string> structureUserIds = structure.GetUserIds(skipHrDataRestriction: false);
            // The caller is added so their own rows are visible even when the structure does not
            // list them.
            structureUserIds.Add(userId);
            // Where is deferred, so the filter runs only when the caller enumerates the result.
            return data.Where(c => structureUserIds.Contains(c.UserId));
        }

        return data;
    }

    /// <summary>
    /// Without startDate every schedule of the company is read; with it, only work times on or
    /// after that day are read. Schedules are grouped by WorkTimeId because one work time can carry
    /// several schedules.
    /// </summary>
    private async Task<List<WorkTimeScheduleSettlementDxModel>> GetWorkTimeSchedulesForDxTable(Guid companyId, DateTime? startDate = null)
    {
        var query = context.WorkTimeSchedules
            .Where(x => x.WorkTime.CompanyId == companyId);

        if (startDate != null)
        {
            query = query.Where(x => x.WorkTime.Day >= startDate);
        }

        // A value without a component id becomes element 0, which never matches a time-validating
        // id, because GetTimeValidateColumnElementIds drops 0.
        var schedules = await query
            .Select(x => new
            {
                x.Id,
                x.WorkTimeId,
                x.ErpStatus,
                Values = x.Values.Select(v => new
                {
                    ElementId = v.HrComponentModelId ?? 0,
                    v.Value
                }).ToArray()
            }).ToListAsync();

        var workTimeIds = schedules.Select(x => x.WorkTimeId).Distinct().ToList();

        var workTimes = cacheManager.WorkTimeCache.GetCache().Where(x => workTimeIds.Contains(x.Id)).Select(x => new { x.Id, x.UserId, x.Date, x.CompanyId, x.Entrance, x.Exit }).ToList();

        var userIds = workTimes.Select(x => x.UserId).Distinct().ToList();

        var users = userCache.Users.Where(x => userIds.Contains(x.Id)).ToList();

        var validateColumns = await GetTimeValidateColumnElementIds(companyId);

        var grouped = schedules
            .GroupBy(s => s.WorkTimeId)
            .Select(gr =>
            {
                var model = new WorkTimeScheduleSettlementDxModel() { WorkTimeId = gr.Key };
                // left is shared across all schedules of the group. It starts from the first
                // schedule's worked time and is reduced by the time-validating values of every
                // schedule in the group.
                TimeSpan? left = null;

                foreach (var schedule in gr)
                {
                    // Work time details come from the cache rather than the query; First throws if
                    // a scheduled work time is missing from the cache.
                    var workTimeFromCache = workTimes.First(x => x.Id == schedule.WorkTimeId);
                    var user = users.FirstOrDefault(x => x.Id == workTimeFromCache.UserId);

                    model.Day = DateOnly.FromDateTime(workTimeFromCache.Date.Date);
                    model.Group = user?.GetDepartment(companyId);
                    model.User = user?.DisplayName;
                    model.UserId = user?.Id;
                    model.CompanyId = workTimeFromCache.CompanyId;
                    // Worked time is Exit minus Entrance, or zero when either one is missing.
                    TimeSpan timeOfWork = workTimeFromCache is { Exit: not null, Entrance: not null }
                        ? workTimeFromCache.Exit.Value - workTimeFromCache.Entrance.Value
                        : TimeSpan.Zero;
                    left ??= timeOfWork;

                    foreach (var value in schedule.Values.Where(val => validateColumns.Contains(val.ElementId)))
                    {
                        left -= WorkTimeScheduleValue.TryGetTime(value.Value);
                    }

                    model.Left = left.ToShortTime();

                    // Status is recomputed after each schedule and the last result stands.
                    // Example: 08:00 to 16:00 gives 8h. Schedules booking 5h and then 3h leave 3h
                    // (InProgress) and then 0 (Valid), while booking 9h leaves minus 1h (Invalid).
                    // New is tested first, so a work time with nothing booked stays New even when
                    // its worked time is zero.
                    if (timeOfWork == left)
                    {
                        model.Status = WorkTimeScheduleSettlementDxModelStatus.New;
                    }
                    else if (left.Value > TimeSpan.Zero)
                    {
                        model.Status = WorkTimeScheduleSettlementDxModelStatus.InProgress;
                    }
                    else if (left.Value == TimeSpan.Zero)
                    {
                        model.Status = WorkTimeScheduleSettlementDxModelStatus.Valid;
                    }
                    else
                    {
                        model.Status = WorkTimeScheduleSettlementDxModelStatus.Invalid;
                    }
                }

                // ERP status is set only for Valid rows. It is Wyslany only when every schedule of
                // the work time was sent; otherwise the whole work time awaits upload.
                if (model.Status == WorkTimeScheduleSettlementDxModelStatus.Valid)
                {
                    model.ErpStatus = gr.All(sch => sch.ErpStatus == ErpStatus.Wyslany) ? ErpStatus.Wyslany : ErpStatus.OczekiwanieNaWysylke;
                }

                return model;
            }).ToList();

        // Same-day pairing runs on real rows only, before placeholders are appended and before the
        // final sort.
        SetExportStatusToSameDayRows(grouped);
        SeedFakeData(grouped, companyId);

        return
            grouped.OrderByDescending(x => x.Day).ThenBy(x => x.WorkTimeId)
                .ToList();
    }

    /// <summary>
    /// A user can have several rows on one day in one company. When any of them awaits upload or
    /// failed to send, all Valid rows of that day are set to await upload, so a row that was
    /// already sent goes out again together with its pending sibling. The outer Where is deferred,
    /// so rows switched during the loop also act as anchors when they are reached later.
    /// </summary>
    private void SetExportStatusToSameDayRows(List<WorkTimeScheduleSettlementDxModel> data)
    {
        foreach (var group in data.Where(c => c.ErpStatus is ErpStatus.OczekiwanieNaWysylke or ErpStatus.BladWyslania).Select(c => new { c.Day, c.UserId, c.CompanyId }))
        {
            var dupirc = data.Where(c => (c.Day == group.Day) && (c.CompanyId == group.CompanyId) && (c.UserId == group.UserId)).ToList();

            if (dupirc.Count >= 2)
            {
                foreach (var dupic in dupirc.Where(d => d.Status == WorkTimeScheduleSettlementDxModelStatus.Valid))
                {
                    dupic.ErpStatus = ErpStatus.OczekiwanieNaWysylke;
                }
            }
        }
    }

    /// <summary>
    /// Adds a New row for each cached company work time from the first day of the previous month
    /// that has no schedule yet, with Left set to the whole worked time. Work times whose user is
    /// not in the user cache are skipped. Older unscheduled work times get no placeholder, even
    /// when no startDate was given.
    /// </summary>
    private void SeedFakeData(List<WorkTimeScheduleSettlementDxModel> data, Guid companyId)
    {
        int[] idsToSkip = data.Select(c => c.WorkTimeId).ToArray();
        var tempDayStart = DateTime.Now;
        var tempStartDate = tempDayStart.GetFirstDayOfMonth().AddMonths(-1);

        var workTimes = cacheManager.WorkTimeCache
            .Where(x => x.CompanyId == companyId)
            .Where(c => !idsToSkip.Contains(c.Id))
            .Where(x => x.Date >= tempStartDate)
            .ToList();

        var users = userCache.Users.ToList();

        foreach (WorkTimeCacheModel workTime in workTimes)
        {
            var user = users.FirstOrDefault(c => c.Id == workTime.UserId);

            if (user == null) continue;

            var department = user.GetDepartment(workTime.CompanyId);

            data.Add(new WorkTimeScheduleSettlementDxModel()
            {
                Day = DateOnly.FromDateTime(workTime.Date.Date),
                CompanyId = workTime.CompanyId,
                UserId = workTime.UserId,
                WorkTimeId = workTime.Id,
                Group = department,
                User = user.DisplayName,
                Status = WorkTimeScheduleSettlementDxModelStatus.New,
                Left = workTime.GetTime().ToShortTime(),
            });
        }
    }

    /// <summary>
    /// Returns the element ids of the company's time-validating configuration elements. Elements
    /// without an element id map to 0 and are removed, so 0 never appears in the result.
    /// </summary>
    private async Task<int[]> GetTimeValidateColumnElementIds(Guid companyId)
    {
        var columns = await context.WorkTimeScheduleConfigurationElements
            .Select(c => new { c.ElementId, c.ParentId, c.TimeValidate, c.Element.CompanyId })
            .Where(c => c.TimeValidate)
            .Where(c => c.CompanyId == companyId)
            .Select(c => c.ElementId ?? 0)
            .ToListAsync();

        return columns.Where(c => c > 0).ToArray();
    }

    /// <summary>
    /// Adds one new schedule for each selected work time that holds the worked time still unbooked.
    /// Example: with 8h worked and 6h already booked in time-validating values, the new schedule
    /// gets 2h; with 8h or more booked, the work time is skipped. Work times missing from the cache
    /// or without a readable time are ignored, and nothing is saved here.
    /// </summary>
    public async Task AssignScheduleToWorkTimeRange(ICollection<int> workTimeIds, ICollection<WorkTimeScheduleCreateModel> items, Guid companyId)
    {
        if (items.Count == 0)
        {
            return;
        }

        TimeColumn[] validateColumns = await configurationRepository.GetTimeValidateColumns(companyId);
        List<WorkTimeCacheModel> workTimes = cacheManager.WorkTimeCache.Where(c => workTimeIds.Contains(c.Id)).ToList();
        var workTimeTime = await context.WorkTimeSchedules.Where(c => workTimeIds.Contains(c.WorkTimeId)).Select(c => new
        {
            c.WorkTimeId,
            Values = c.Values.Select(v => new
            {
                ElementId = v.HrComponentModelId,
                v.Value
            }).ToList()
        }).ToListAsync();

        var workTimeSchedules = new List<WorkTimeSchedule>();
        foreach (var wt in workTimes)
        {
            if (!wt.TryGetTime(out var time))
            {
                continue;
            }

            var timeOfDay = workTimeTime.Where(x => x.WorkTimeId == wt.Id);

            TimeSpan x = TimeSpan.Zero;

            foreach (var up in timeOfDay)
            {
                // Values with a null component id never match a column and are not counted.
                foreach (var val in up.Values.Where(val => validateColumns.Any(c => c.ElementId == val.ElementId)))
                {
                    x += WorkTimeScheduleValue.TryGetTime(val.Value);
                }
            }

            if (x >= time)
            {
                continue;
            }
            WorkTimeSchedule workTimeSchedule = MapCreateModels(wt.Id, time - x, items, validateColumns);
            workTimeSchedules.Add(workTimeSchedule);
        }

        // AddRangeAsync only starts tracking the new schedules; saving is left to the caller.
        await context.WorkTimeSchedules.AddRangeAsync(workTimeSchedules);
    }

    /// <summary>
    /// Creates a schedule that includes the extra time value with no component, and attaches it to
    /// the work time.
    /// </summary>
    public void AddSchedule(WorkTime workTime, WorkTimeScheduleCreateModel element, int timeValidatingComponentId)
    {
        var schedule = CreateWorkTimeSchedule(element.Elements, timeValidatingComponentId, workTime);
        workTime.WorkTimeSchedules.Add(schedule);
    }

    /// <summary>
    /// Brings a work time's schedules in line with the submitted list. Schedules whose id is not
    /// submitted are removed first; submitted ids update existing schedules and null ids create new
    /// ones. An empty list removes every schedule. New schedules made here get no extra unlinked
    /// time value, unlike those from AddSchedule.
    /// </summary>
    public void AssignScheduleToWorkTime(WorkTime workTime, ICollection<WorkTimeScheduleCreateModel> elements, int timeValidatingComponentId)
    {
        this.RemoveOldSchedules(workTime, elements);

        foreach (var element in elements)
        {
            if (element.Id is not null)
            {
                // Single inside UpdateWorkTimeSchedule throws if this id is not among the work
                // time's schedules.
                this.UpdateWorkTimeSchedule(element.Id.Value, workTime, element.Elements, timeValidatingComponentId);
            }
            else
            {
                WorkTimeSchedule schedule = this.CreateWorkTimeSchedule(element.Elements, timeValidatingComponentId);
                workTime.WorkTimeSchedules.Add(schedule);
            }
        }
    }

    private void UpdateWorkTimeSchedule(int id, WorkTime workTime, ICollection<WorkTimeScheduleElementCreateModel> elements, int timeValidatingComponentId)
    {
        // time column changes validation
        bool shouldUpdateLastUpdate = false;

        var workTimeSchedule = workTime.WorkTimeSchedules.Single(c => c.Id == id);

        foreach (var value in elements)
        {
            // SingleOrDefault throws if the schedule holds two values for the same component.
            WorkTimeScheduleValue? entity = workTimeSchedule.Values.SingleOrDefault(c => c.HrComponentModelId == value.ElementId);

            if (entity == null)
            {
                entity = new WorkTimeScheduleValue()
                {
                    HrComponentModelId = value.ElementId,
                    WorkTimeScheduleId = workTimeSchedule.Id,
                };

                entity.SetValue(value.Value, value.DictionaryId);
                // An added value does not set the change flag, so adding values alone neither
                // resets the ERP status nor stamps the date.
                workTimeSchedule.Values.Add(entity);

                continue;
            }

            if (entity.Equals(value.Value, value.DictionaryId))
            {
                continue;
            }

            shouldUpdateLastUpdate = true;

            // Keeps the unlinked time value (no component and no dictionary value) in step when
            // the time-validating component changes.
            if (value.ElementId == timeValidatingComponentId)
            {
                workTimeSchedule.Values.FirstOrDefault(x => x.HrComponentModelId == null && x.HrComponentDictionaryValueId == null)?.SetValue(value.Value, null);
            }

            entity.SetValue(value.Value, value.DictionaryId);

        }

        if (!shouldUpdateLastUpdate)
        {
            return;
        }

        // A changed schedule that was already sent goes back to awaiting upload, so Export picks
        // it up again.
        if (workTimeSchedule.ErpStatus == ErpStatus.Wyslany)
        {
            workTimeSchedule.ErpStatus = ErpStatus.OczekiwanieNaWysylke;
        }

        workTimeSchedule.LastUpdateDate = DateTime.Now;
    }

    /// <summary>
    /// workTime only acts as a switch: when it is given, an extra value with no component id is
    /// added first, holding the time element's value. The schedule is not attached to the work time
    /// here.
    /// </summary>
    private WorkTimeSchedule CreateWorkTimeSchedule(ICollection<WorkTimeScheduleElementCreateModel> elements, int timeValidatingComponentId, WorkTime? workTime = null)
    {
        var schedule = new WorkTimeSchedule();

        if (workTime is not null)
        {
            var value = new WorkTimeScheduleValue();
            string? timeElementString = elements.FirstOrDefault(x => x.ElementId == timeValidatingComponentId)?.Value;
            // A null value throws ArgumentNullException and an empty one throws ArgumentException.
            ArgumentException.ThrowIfNullOrEmpty(timeElementString, nameof(timeElementString));

            // Expects "H:M"; for example, "7:45" gives 7h45m before ToShortTime. Without a colon,
            // index 1 throws IndexOutOfRangeException, non-numeric parts throw FormatException,
            // and any seconds part is ignored.
            var splittedTime = timeElementString.Split(':');
            var time = new TimeSpan(int.Parse(splittedTime[0]), int.Parse(splittedTime[1]), 0).ToShortTime();
            value.SetValue(time, null);
            schedule.Values.Add(value);
        }

        foreach (var element in elements)
        {
            var value = new WorkTimeScheduleValue()
            {
                HrComponentModelId = element.ElementId
            };
            value.SetValue(element.Value, element.DictionaryId);
            schedule.Values.Add(value);
        }

        return schedule;
    }

    /// <summary>
    /// Submitted elements with a null Id protect no schedule, and All over an empty list is true.
    /// </summary>
    private void RemoveOldSchedules(WorkTime workTime, ICollection<WorkTimeScheduleCreateModel> elements)
    {
        var scheduleToRemove = workTime
            .WorkTimeSchedules
            .Where(wts => elements.All(e => e.Id != wts.Id))
            .ToList();

        if (scheduleToRemove.Count == 0)
        {
            return;
        }

        context.WorkTimeSchedules.RemoveRange(scheduleToRemove);
    }

    /// <summary>
    /// Builds one schedule for the work time from all items. For each item, one blank element per
    /// time-validating column is appended to that item's Elements list, and these entries remain in
    /// the passed models after the call.
    /// </summary>
    private WorkTimeSchedule MapCreateModels(int workTimeId, TimeSpan timeToSchedule, ICollection<WorkTimeScheduleCreateModel> items, TimeColumn[] validateColumns)
    {
        // work time schedule is child entity of worktime
        WorkTimeSchedule timeSchedule = new WorkTimeSchedule() { WorkTimeId = workTimeId };
        foreach (var model in items)
        {
            foreach (var timeValidateColumn in validateColumns)
            {
                model.Elements.Add(new()
                {
                    ElementId = timeValidateColumn.ElementId,
                });
            }

            foreach (var element in model.Elements)
            {
                var value = new WorkTimeScheduleValue()
                {
                    HrComponentModelId = element.ElementId
                };

                var validateColumn = validateColumns.FirstOrDefault(col => col.ElementId == element.ElementId);


                // The remaining time goes to the first time-validating element reached and then
                // drops to zero, so every later time-validating element, in this item and in later
                // items, is skipped.
                if (validateColumn != null)
                {
                    if (timeToSchedule == TimeSpan.Zero)
                    {
                        continue;
                    }

                    // A number column gets decimal hours in invariant culture; for example, 2h30m
                    // remaining becomes "2.5". Other column types get ToShortTime. Any value the
                    // caller entered for this column is replaced.
                    value.SetValue(validateColumn.ValueType == ComponentValueType.liczba ? timeToSchedule.TotalHours.ToString(CultureInfo.InvariantCulture) : timeToSchedule.ToShortTime(), element.DictionaryId);
                    timeToSchedule = TimeSpan.Zero;
                }
                else
                {
                    value.SetValue(element.Value, element.DictionaryId);
                }

                timeSchedule.Values.Add(value);
            }
        }

        return timeSchedule;
    }
}
