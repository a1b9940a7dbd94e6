/*
 * Reads and writes each company's schedule edit settings, decides which pattern period assignment
 * applies to a user on each day, and turns that assignment into a day schedule. The
 * edit-permission methods load the company's ScheduleOption row, creating a default one when none
 * exists. They then compare its role ids with the role ids IUserRepository builds for the user.
 * Day resolution reads PatternPeriodApplicationUser rows overlapping a range, takes the
 * top-precedence row per day, and maps the pattern day picked by CalculateOffset into a
 * UserCacheSchedule. ValidateDay checks cached work time entries and accepted applications against
 * a schedule's hours and writes messages into a caller-supplied StringBuilder.
 */
using System.Linq;
using System.Text;
using System.Data;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using Microsoft.EntityFrameworkCore;
using Dapper;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Application.Abstractions;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Models;
using Application.Controllers.Resources;
using Domain.Common;
using static Domain.Helpers.Constants;
using Application.Controllers.ViewModels;
using Application.Core.Helpers;
using Application.Core.Solid.Cache;
using Microsoft.Extensions.Options;
using Domain.Abstractions;
using Application.Core.Models.Dto;
using Application.Core.Repositories;
using Domain.CalendarDays;
using Application;
using Application.Core.Repositories.Calendar;
using Application.DomainExtensions;

namespace Infrastructure.Repositories
{
    /// <summary>
    /// All state lives in the injected services. Neither `_context` nor `_cache` is reassigned
    /// after construction, so every call reads fresh from the context or the caches.
    /// </summary>
    internal sealed class ScheduleRepository : IScheduleRepository
    {
        /// <summary>
        /// Every EF query and SaveChangesAsync here goes through this context. Entities loaded
        /// without AsNoTracking stay tracked on it, so a later save on the same context writes
        /// their changes too.
        /// </summary>
        IAppDbContext _context;
        /// <summary>
        /// Supplies user lookup, role checks and the NeedToValidateCalendar test used by
        /// CanEditSchedule and ValidateDay.
        /// </summary>
        ICache _cache;
        /// <summary>
        /// Cached work time entries. ValidateDay filters them by user, company and date when the
        /// caller passes none.
        /// </summary>
        readonly ICacheService<WorkTime, WorkTimeCacheModel> _workTimeCache;
        /// <summary>
        /// Cached application definitions. ValidateDay reads their WorkTimeConflict and
        /// DontIncludeOvertime flags.
        /// </summary>
        readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
        /// <summary>
        /// Cached user applications. ValidateDay picks the applications for one owner and one day
        /// from it.
        /// </summary>
        readonly ICacheService<UserApplication, UserApplicationCacheModel> _userApplicationCache;
        /// <summary>
        /// Gives access to HrComponentCache, which GetUsersCards searches by component name.
        /// </summary>
        readonly ICacheManager _cacheManager;
        readonly IUserRepository _userRepository;
        /// <summary>
        /// Source of today's date for the month and tolerance comparisons in CanEditSchedule.
        /// </summary>
        readonly IDateTime _dateTime;

        /// <summary>
        /// Holds ScheduleValidateDayTolerance, read as minutes in ValidateDay.
        /// </summary>
        private readonly CalendarOptions _calendarOptions;

        public ScheduleRepository(IAppDbContext context, ICache cache, ICacheService<WorkTime, WorkTimeCacheModel> workTimeCache, ICacheService<Domain.Application, ApplicationBase> applicationCache, ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache, IOptions<CalendarOptions> calendarOptions, ICacheManager cacheManager, IUserRepository userRepository, IDateTime dateTime)
        {
            _context = context;
            _cache = cache;
            _workTimeCache = workTimeCache;
            _applicationCache = applicationCache;
            _userApplicationCache = userApplicationCache;
            _cacheManager = cacheManager;
            _userRepository = userRepository;
            _dateTime = dateTime;

            // The options value is read once here, so this instance keeps the settings it had when
            // it was built.
            _calendarOptions = calendarOptions.Value;
        }

        #region setup and get schedule edit options
        /// <summary>
        /// Returns an empty response when the company has no edit roles and no forward rules, or
        /// when the user matches none of them. Otherwise it returns the tolerance, the not-earlier
        /// flag and only the forward rules that share a role with the user. Example: edit roles
        /// [3], forward rules with roles [5] and [7], user roles [5]; there is no save match, but
        /// one forward rule matches, so the response carries that one rule.
        /// </summary>
        public async Task<ScheduleDayValidationResponse> CanEditScheduleOptions(string userId, Guid companyId)
        {
            // GetScheduleEditOptions inserts a default row when none exists. As a result, the
            // forward query on the next line then finds a row and yields an empty list rather than
            // null.
            var options = await GetScheduleEditOptions(companyId);
            var calendarEditOptions = await GetScheduleForwardEditOptions(companyId);

            if (options.ScheduleEditRoles.Count == 0 && calendarEditOptions.Count == 0)
                return new ScheduleDayValidationResponse();

            var userFromCache = _userRepository.FindFromCache(userId);

            // Role ids come from the user structure built for this company, not straight from the
            // cached user.
            var userModel = _userRepository.BuildUserStructure(companyId, userFromCache, false);
            List<int> userRoleIds = userModel.GetRoleIds();

            var showSaveButton = options.ScheduleEditRoles.Any(roleId => userRoleIds.Contains(roleId));

            // A forward rule counts when at least one of its role ids is also one of the user's
            // role ids.
            var showNextButton = calendarEditOptions
                .Where(x => x.Roles.Intersect(userRoleIds).Any())
                .ToList();

            // Permissions that match nothing give the same empty response as a company with no
            // rules.
            if (!showSaveButton && showNextButton.Count == 0)
                return new ScheduleDayValidationResponse();

            return new ScheduleDayValidationResponse(options.ScheduleEditNotEarlierThanTheCurrentMonth, options.ScheduleEditDayTolerance, showNextButton);
        }

        /// <summary>
        /// Finds, for each user and each requested date, the assignment with the highest Priority
        /// that covers that date. Results are keyed by user id, then by date. Users with no
        /// covering assignment on any date are absent from the outer dictionary, and uncovered
        /// dates are absent from a user's inner dictionary.
        /// </summary>
        public async Task<Dictionary<string, Dictionary<DateTime, PatternPeriodPriorityDate>?>> GetPatternPeriodsDatesPriorities(Guid companyId, IEnumerable<string> userIds, IEnumerable<DateOnly> dates, CancellationToken cancellationToken = default)
        {
            // Each date becomes one row of a VALUES list, written as a CAST to datetime2 of its
            // yyyy-MM-dd form and joined with commas. Three dates give three single-column rows.
            string values = string.Join(',', dates.Select(x => $"(CAST('{x:yyyy-MM-dd}' AS datetime2))"));
            // An empty date list returns an empty dictionary before any SQL runs, because a VALUES
            // clause with no rows can't be sent.
            if (string.IsNullOrEmpty(values)) return new();

            // Each requested date is cross joined with the company's assignments for the given
            // users, keeping only those whose start is on or before the date and whose end is null
            // or on or after it. ROW_NUMBER per user and date, ordered by Priority descending,
            // keeps only the top row. Dapper expands @UserIds into an IN list.
            var sql = $$"""
                    WITH RequestedDates (Date) AS (
                        SELECT Date FROM (VALUES {{values}}) AS v(Date)
                    )
                    SELECT t.UserId, t.Date, t.StartDate, t.EndDate, t.Priority, t.PatternPeriodId, t.Offset, t.GlobalStartDate
                    FROM (
                        SELECT 
                            p.UserId,
                            rd.Date,
                            p.StartDate,
                            p.EndDate,
                            p.Priority,
                            p.PatternPeriodId,
                            p.Offset,
                            p.GlobalStartDate,
                            ROW_NUMBER() OVER (PARTITION BY p.UserId, rd.Date ORDER BY p.Priority DESC) AS rn
                        FROM PatternPeriodApplicationUser p
                        INNER JOIN PatternPeriods pp ON p.PatternPeriodId = pp.Id
                        CROSS JOIN RequestedDates rd
                        WHERE p.UserId IN @UserIds
                                  AND pp.CompanyId = @CompanyId
                                  AND p.StartDate <= rd.Date
                          AND (p.EndDate IS NULL OR p.EndDate >= rd.Date)
                    ) t
                    WHERE t.rn = 1;
                    """;

            // The query runs through Dapper on the context's underlying connection, so its rows
            // are mapped straight to PatternPeriodApplicationUserPriority and are not tracked by
            // EF.
            var result = await _context.Database.GetDbConnection().QueryAsync<PatternPeriodApplicationUserPriority>(sql, new { UserIds = userIds, CompanyId = companyId });

            // The outer level groups rows by user. The inner level keys each row by the date part
            // of its requested date. Since only rank one survives per user and date, each inner
            // key appears once per distinct requested date.
            return result.GroupBy(x => x.UserId)
                .ToDictionary(group => group.Key, group => group.ToDictionary(item => item.Date.Date, item => new PatternPeriodPriorityDate(item.Priority, item.PatternPeriodId, item.StartDate, item.Offset, item.GlobalStartDate)));
        }

        /// <summary>
        /// Creates a forward edit rule or updates one through the ScheduleOption aggregate, then
        /// returns the rule's id. For a new rule the id is known only after SaveChangesAsync
        /// assigns it, which is why the id is read after the save.
        /// </summary>
        public async Task<int> UpdateScheduleForwardEditOptions(Guid companyId, int day, bool editNextMonth, List<int> roles, int? id = null)
        {
            // Roles, forward rules and the forward rules' roles are all loaded, so
            // UpdateForwardEditOptions sees the full existing state it changes.
            var options = await _context.ScheduleOptions.Include(c => c.Roles).Include(x => x.OptionsForward).ThenInclude(x => x.Roles).FirstOrDefaultAsync(c => c.CompanyId == companyId);
            if (options == null)
            {
                options = new ScheduleOption(companyId);
                await _context.ScheduleOptions.AddAsync(options);
            }

            // The returned rule is still the tracked instance. Its Id is read after the save
            // below.
            var optionForward = options.UpdateForwardEditOptions(day, editNextMonth, roles, id);
            await _context.SaveChangesAsync();

            return optionForward.Id;
        }

        /// <summary>
        /// Loads the company's forward rules, lets the aggregate apply the new order, and saves in
        /// one call.
        /// </summary>
        public async Task UpdateScheduleForwardEditOptionsOrder(Guid companyId, List<OrderElement<int>> orderElements)
        {
            var options = await _context.ScheduleOptions.Include(x => x.OptionsForward).FirstOrDefaultAsync(x => x.CompanyId == companyId);
            options.ReorderForwardEditOptions(orderElements);
            await _context.SaveChangesAsync();
        }

        /// <summary>
        /// Decides in this order. No rules at all means edit is allowed. A user named admin or
        /// holding the schedule-manage role is allowed. The not-earlier-month flag blocks earlier
        /// months for users in the edit roles. Next, the first forward rule by Order that matches
        /// the user's roles gives the answer. Finally the day tolerance applies.
        /// </summary>
        public async Task<bool> CanEditSchedule(DateTime day, string userId, Guid companyId)
        {
            // This can insert a default option row when the company has none, which then reads as
            // "no rules".
            var result = await GetScheduleEditOptionBoth(companyId);

            if (result.Roles.Count == 0 && result.ScheduleOptionForwards.Count == 0)
                return true;

            var user = _userRepository.FindFromCache(userId);

            // These two checks skip every role-based rule below.
            if ((user.UserName == "admin" || user.InRole(companyId, _cache, AuthRoles.CanCalendarScheduleManage)))
                return true;

            var userModel = _userRepository.BuildUserStructure(companyId, user, false);
            List<int> userRoleIds = userModel.GetRoleIds();
            var showNormal = result.Roles.Any(roleId => userRoleIds.Contains(roleId));
            var now = _dateTime.Today;
            // The not-earlier flag only blocks users who are in the edit roles. Users outside
            // those roles continue to the forward rules and the tolerance check.
            if (result.NotEarlierThenTheCurrentMonth && day.MonthLowerThan(now) && showNormal)
                return false;

            // The first rule by Order that shares a role with the user returns at once, true or
            // false, so later rules and the tolerance check are never reached for that user.
            // Example: with NextMonth=true and MonthDay=10, on the 5th a day next month passes the
            // second clause. On the 15th that day fails every clause, and only days two or more
            // months ahead pass.
            foreach (var x in result.ScheduleOptionForwards.OrderBy(x => x.Order))
                if (x.Roles.Select(x => x.ApplicationRoleId).Any(role => userRoleIds.Contains(role)))
                    if (day >= now.GetFirstDayOfMonth().AddMonths(2) && x.ScheduleForwardEditNextMonth ||
                        x.ScheduleForwardEditNextMonth && now.Day <= x.ScheduleForwardEditMonthDay && day >= now.GetFirstDayOfMonth().AddMonths(1) ||
                        day >= now.GetFirstDayOfMonth().AddMonths(1) && !x.ScheduleForwardEditNextMonth ||
                        !x.ScheduleForwardEditNextMonth && now.Day <= x.ScheduleForwardEditMonthDay && day >= now.GetFirstDayOfMonth()
                        )
                        return true;
                    else
                        return false;

            // The day plus DayTolerance days must not be before today. Example: with tolerance 3,
            // a day two days ago gives tomorrow and is allowed. A day five days ago gives two days
            // ago and falls through.
            var endDay = day.AddDays(result.DayTolerance);
            if (endDay.Date >= now) return true;

            // Past the tolerance, users in the edit roles are refused. Users outside them are
            // still allowed.
            return !showNormal;
        }

        /// <summary>
        /// Creates the company's option row if needed, then replaces the basic edit settings and
        /// roles through UpdateEditOptions. Roles are loaded first so the aggregate can see the
        /// existing ones.
        /// </summary>
        public async Task UpdateScheduleEditOptions(Guid companyId, int dayTolerance, bool notEarlierThanTheCurrentMonth, List<int> roles)
        {
            var options = await _context.ScheduleOptions.Include(c => c.Roles).FirstOrDefaultAsync(c => c.CompanyId == companyId);
            if (options == null)
            {
                options = new ScheduleOption(companyId);
                await _context.ScheduleOptions.AddAsync(options);
            }

            options.UpdateEditOptions(dayTolerance, notEarlierThanTheCurrentMonth, roles);
            await _context.SaveChangesAsync();
        }

        /// <summary>
        /// Projects only the ScheduleEdit-area role ids together with the tolerance and flag.
        /// Reading has a side effect: when no row exists, a default row with tolerance 0 and the
        /// flag off is inserted and saved, and an empty DTO is returned.
        /// </summary>
        public async Task<ScheduleEditOptionDto> GetScheduleEditOptions(Guid companyId)
        {
            var option = await _context.ScheduleOptions.AsNoTracking().Where(c => c.CompanyId == companyId).Select(c => new ScheduleEditOptionDto
            {
                ScheduleEditDayTolerance = c.ScheduleEditDayTolerance,
                ScheduleEditNotEarlierThanTheCurrentMonth = c.ScheduleEditNotEarlierThanTheCurrentMonth,
                ScheduleEditRoles = c.Roles.Where(r => r.Area == ScheduleOptionRoleArea.ScheduleEdit).Select(r => r.ApplicationRoleId).ToList()
            }).FirstOrDefaultAsync();

            if (option == null)
            {
                await _context.ScheduleOptions.AddAsync(new ScheduleOption
                {
                    CompanyId = companyId,
                    ScheduleEditDayTolerance = 0,
                    ScheduleEditNotEarlierThanTheCurrentMonth = false
                });
                await _context.SaveChangesAsync();

                option = new ScheduleEditOptionDto();
            }

            return option;
        }

        /// <summary>
        /// Silently does nothing when the company has no option row or no forward rule with that
        /// id. Otherwise it removes the tracked rule and saves.
        /// </summary>
        public async Task DeleteScheduleForwardEditOptions(Guid companyId, int id)
        {
            // The forward rule's roles are loaded along with it, so they are tracked when the rule
            // is removed.
            var options = await _context.ScheduleOptions.Include(x => x.OptionsForward).ThenInclude(x => x.Roles).FirstOrDefaultAsync(x => x.CompanyId == companyId);
            if (options == null)
                return;

            var optionForward = options.OptionsForward.FirstOrDefault(x => x.Id == id);
            if (optionForward == null)
                return;

            _context.Remove(optionForward);
            await _context.SaveChangesAsync();
        }

        /// <summary>
        /// Gathers both kinds of edit settings in one query for CanEditSchedule: tolerance, the
        /// flag, ScheduleEdit-area role ids and the forward rule entities. As in
        /// GetScheduleEditOptions, a missing row is created with defaults and saved, and a matching
        /// all-empty result is returned.
        /// </summary>
        public async Task<ScheduleEditOptionBoth> GetScheduleEditOptionBoth(Guid companyId)
        {
            var option = await _context.ScheduleOptions.AsNoTracking().Include(x => x.OptionsForward).ThenInclude(x => x.Roles).Where(c => c.CompanyId == companyId).Select(c => new ScheduleEditOptionBoth(
                c.ScheduleEditDayTolerance,
                c.ScheduleEditNotEarlierThanTheCurrentMonth,
                c.Roles.Where(r => r.Area == ScheduleOptionRoleArea.ScheduleEdit).Select(r => r.ApplicationRoleId).ToList(),
                c.OptionsForward.ToList())).FirstOrDefaultAsync();

            if (option == null)
            {
                await _context.ScheduleOptions.AddAsync(new ScheduleOption
                {
                    CompanyId = companyId,
                    ScheduleEditDayTolerance = 0,
                    ScheduleEditNotEarlierThanTheCurrentMonth = false
                });
                await _context.SaveChangesAsync();

                option = new ScheduleEditOptionBoth(0, false, new List<int>(), new List<ScheduleOptionForward>());
            }

            return option;
        }

        /// <summary>
        /// Forward rules come sorted by Order, each with its role ids. The list is null when the
        /// company has no option row, because FirstOrDefaultAsync finds no parent row.
        /// </summary>
        public Task<List<ScheduleForwardEditOptionDto>> GetScheduleForwardEditOptions(Guid companyId)
        {
            return _context.ScheduleOptions.AsNoTracking().Where(c => c.CompanyId == companyId).Select(c => c.OptionsForward.OrderBy(x => x.Order).Select(x => new ScheduleForwardEditOptionDto(
                x.ScheduleForwardEditMonthDay,
                x.ScheduleForwardEditNextMonth,
                x.Roles.Select(r => r.ApplicationRoleId).ToList(),
                x.Id,
                x.Order)).ToList()).FirstOrDefaultAsync();
        }

        #endregion

        /// <summary>
        /// Validates one user's day. A null or empty errors list turns on every known check, and
        /// each check only adds its message when that message text is in errors. Work times and
        /// applications are taken from the caches when the caller passes none. Passed applications
        /// are still reduced to the accepted ones. The result's ErrorMessage holds everything
        /// written to stringBuilder, joined with separator by DayValidation.
        /// </summary>
        public DayValidation ValidateDay<TUserApplication>(Guid companyId, string userId, DateTime day, StringBuilder stringBuilder, CalendarDay? schedule = null, string separator = "; ", List<WorkTimeCacheModel>? userWorkTimes = null, List<TUserApplication>? applications = null, params string[]? errors) where TUserApplication : UserApplicationCore
        {
            if (errors == null || errors.Length == 0)
                errors = Domain.Helpers.Constants.Strings.CalendarErrors.GetAllErrors();

            // The builder is cleared so messages from an earlier call that used the same builder
            // don't carry over into this day.
            stringBuilder.Clear();
            // Stays zero and serves as the "no time" baseline in the comparisons below.
            var sum = TimeSpan.Zero;
            // Example: a tolerance of 15 minutes against an 8 hour schedule lets 7h50 of
            // application time pass, since 7h50 plus 15m is 8h05, which is not below 8h.
            var tolerance = TimeSpan.FromMinutes(_calendarOptions.ScheduleValidateDayTolerance);
            var validation = new DayValidation(separator, stringBuilder);

            // The time part is dropped so the cache filter on Date.Date and the application date
            // range compare whole days.
            day = day.Date;

            var user = _cache.FindUser(userId);

            // An unknown user returns before the success flag is set.
            if (user == null)
                return validation;

            // Set before the next early return, so users who don't need calendar validation come
            // back as valid with no messages.
            validation.ValidatedSuccessfully = true;

            if (!user.NeedToValidateCalendar(companyId, _cache))
                return validation;

            if (userWorkTimes == null)
                userWorkTimes = _workTimeCache.GetCache().Where(c => c.UserId == userId).Where(c => c.CompanyId == companyId && c.Date.Date == day).ToList();

            List<TUserApplication> activeApplications;
            if (applications == null)
            {
                // Only application definitions flagged WorkTimeConflict take part in validation.
                var appWithProductionTime = _applicationCache.GetCache().GetByCompanyId(companyId).Where(c => c.WorkTimeConflict).Select(c => c.Id).ToArray();

                // Takes the owner's applications that GetBetweenDates keeps for this single day,
                // limited to those definitions, then drops those that aren't accepted.
                activeApplications = _userApplicationCache.GetCache().Where(application => application.OwnerId == userId).GetBetweenDates(day, day).GetByDefinitions(appWithProductionTime).RemoveNotAccepted().Cast<TUserApplication>().ToList();
            }
            else
                activeApplications = applications.RemoveNotAccepted().ToList();

            var workTimeSum = TimeSpan.Zero;

            // Each entry is checked as follows. An entrance without an exit, or an exit without an
            // entrance, adds its message and skips the entry. When both are present they are added
            // to workTimeSum. Example: 08:00 to 16:00 adds 8h. When the matching check is turned
            // off, a one-sided entry is still not counted, because the sum needs both times.
            foreach (var workTime in userWorkTimes)
            {
                if (errors.Contains("Brak wyjścia"))
                {
                    if (workTime.Entrance.HasValue)
                    {
                        if (!workTime.Exit.HasValue)
                        {
                            validation.AddErrorMessage("Brak wyjścia");
                            continue;
                        }
                    }
                }

                if (errors.Contains("Brak wejścia"))
                {
                    if (!workTime.Entrance.HasValue)
                    {
                        if (workTime.Exit.HasValue)
                        {
                            validation.AddErrorMessage("Brak wejścia");
                            continue;
                        }
                    }
                }

                if (workTime.Entrance.HasValue)
                {
                    if (workTime.Exit.HasValue)
                    {
                        if (errors.Contains("Błąd chronologii dat"))
                        {
                            // An exit on or before the entrance adds the chronology message. The
                            // difference is still added below, as zero or a negative span.
                            if (workTime.Exit <= workTime.Entrance)
                            {
                                validation.AddErrorMessage("Błąd chronologii dat");
                            }
                        }

                        workTimeSum += workTime.Exit.Value.Subtract(workTime.Entrance.Value);
                    }
                }
            }

            // Applications with no time span are counted here. Two or more of them on one day
            // trigger the colliding-applications message.
            var invalidApplications = activeApplications.Count(application => !application.HasTime());

            if (invalidApplications > 1)
            {
                if (errors.Contains("Kolidujące wnioski"))
                {
                    validation.AddErrorMessage("Kolidujące wnioski");
                }
            }

            var additionalWorkHours = false;

            var applicationWorkTime = TimeSpan.Zero;
            // Timed applications add their work time. When any work entry's entrance or exit falls
            // in an application's span as BetweenNoEquals tests it, that overlap counts as extra
            // hours. The exception is an application whose definition is found and has
            // DontIncludeOvertime set.
            foreach (var application in activeApplications)
            {
                if (application.HasTime())
                {
                    applicationWorkTime += application.GetWorkTime(false).Value;

                    var startTime = application.GetStartTime().Value;
                    var endTime = application.GetEndTime().Value;

                    if (userWorkTimes.Any(workTime => workTime.Entrance.BetweenNoEquals(startTime, endTime) || workTime.Exit.BetweenNoEquals(startTime, endTime)))
                    {
                        var appDefinition = _applicationCache.GetCache().FirstOrDefault(x => x.Id == application.ApplicationId);

                        if (appDefinition == null || !appDefinition.DontIncludeOvertime)
                        {
                            additionalWorkHours = true;
                        }
                    }
                }
            }

            // Null when no schedule is passed. The checks below use null to mean "no schedule for
            // this day".
            var scheduleTime = schedule?.ScheduleTotalHoursTicks.TicksToTimeSpan();

            // Fires when no work time is recorded, a schedule exists, there is no untimed
            // application, and timed application time plus the tolerance is still below the
            // schedule. Example: schedule 8h, one 2h application, tolerance 15m; 2h15 is below 8h,
            // so the message is added.
            if (workTimeSum == sum && scheduleTime is not null && invalidApplications == 0 && applicationWorkTime.Add(tolerance) < scheduleTime)
            {
                if (errors.Contains("Brak godzin RCP"))
                {
                    validation.AddErrorMessage("Brak godzin RCP");
                }
            }

            // Work hours collide either when entries overlap a timed application or when work is
            // recorded on a day that also has an untimed application.
            if (additionalWorkHours || invalidApplications > 0 && workTimeSum > sum)
            {
                if (errors.Contains("Kolidujące godziny pracy"))
                {
                    validation.AddErrorMessage("Kolidujące godziny pracy");
                }
            }

            // Recorded work with no schedule for the day gets its own message.
            if (workTimeSum > sum && scheduleTime is null)
            {
                if (errors.Contains("Brak harmonogramu"))
                {
                    validation.AddErrorMessage("Brak harmonogramu");
                }
            }

            // Work time and timed application time are combined. The check only runs when that
            // total is above zero, so a day with nothing recorded is left to the check above.
            // Example: 6h work plus 1h application with 15m tolerance is 7h15, below an 8h
            // schedule, so the message is added.
            var calculated = applicationWorkTime.Add(workTimeSum);

            if (calculated > sum && scheduleTime is not null && calculated.Add(tolerance) < scheduleTime)
            {
                if (errors.Contains("Ilość godzin RCP mniejsza od godzin w harmonogramie"))
                {
                    validation.AddErrorMessage("Ilość godzin RCP mniejsza od godzin w harmonogramie");
                }
            }

            // The builder is read once, after every check has written to it.
            validation.ErrorMessage = stringBuilder.ToString();

            return validation;
        }

        /// <summary>
        /// Builds a one-day temporary pattern period from the given hours, copying the look of the
        /// source day found at schedule.DayIndex in the schedule's non-temporary period. Returns
        /// null when that period isn't found for the company. When a stored period with the same
        /// hash already exists, that period is returned instead. A new period is only added to the
        /// context and is saved by a later SaveChangesAsync.
        /// </summary>
        private async Task<PatternPeriod?> CreateTempDefinition(List<ScheduleHoursModel> dayHours, UserSchedule schedule, Guid companyId)
        {
            var definition = await _context.PatternPeriods.AsNoTracking().Include(c => c.Days).ThenInclude(c => c.PatternDay).ThenInclude(c => c.TimeDefinitions).FirstOrDefaultAsync(c => c.Id == schedule.PatternPeriodId && !c.Temp && c.CompanyId == companyId);

            if (definition == null)
                return null;

            // Each hours model is initialised from its work ticks before its TimeSpan properties
            // are read in the mapping below.
            foreach (var item in dayHours)
                item.InitTimeSpans(item.WorkTimeTicks);

            // Days are ordered by Index before indexing, the same order FindPatternQuery uses, so
            // DayIndex from TryGetUserScheduleFromDb points at the same day.
            var days = definition.Days.ToList().OrderBy(d => d.Index).ToList()[schedule.DayIndex].PatternDay;
            // OnlyWorkTime is carried over only when the source day has exactly one time
            // definition and that one has the flag. The value is then applied to every new
            // definition.
            var onlyWorkTime = days.TimeDefinitions.Count == 1 && days.TimeDefinitions[0].OnlyWorkTime;

            PatternPeriod pattern = new()
            {
                CompanyId = companyId,
                Name = definition.Name,
                Temp = true,
                CreatedDate = DateTime.Now,
                IsActive = true,
                ErpId = definition.ErpId,
            };

            // The copy keeps the source day's colours, name, Holiday, Sunday and ErpId. It is
            // always marked as a working, temporary day, and its times come from dayHours.
            var day = new PatternDay()
            {
                Color = days.Color,
                CompanyId = companyId,
                Holiday = days.Holiday,
                Name = days.Name,
                Sunday = days.Sunday,
                DayOff = false,
                Temp = true,
                BackgroundColor = days.BackgroundColor,
                ErpId = days.ErpId,
                TimeDefinitions = dayHours.Select(c => new PatternDayTimeDefinition
                {
                    StartTime = c.StartTimeTimeSpan,
                    EndTime = c.EndTimeTimeSpan,
                    WorkTimeTicks = c.WorkTimeTicks.Ticks,
                    BelongsToWorkTime = c.Belongs,
                    OnlyWorkTime = onlyWorkTime,
                    CustomName = string.IsNullOrWhiteSpace(c.Name) ? null : c.Name,
                    Break = c.Break
                }).ToList()
            };

            PatternPeriodPatternDay periodDay = new PatternPeriodPatternDay()
            {
                PatternDay = day
            };

            pattern.Days.Add(periodDay);

            // The hash is computed over the finished aggregate, and the lookup below matches on it
            // within the company.
            pattern.CalculateHashFromAggregate();
            var def = await _context.PatternPeriods.FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Hash == pattern.Hash);
            if (def != null)
            {
                return def;
            }

            // Only staged on the context. Nothing is written until the caller saves.
            _context.PatternPeriods.Add(pattern);

            return pattern;
        }

        /// <summary>
        /// Forwards to CreateTempDefinition, so it has the same null result, the same hash reuse
        /// and the same unsaved add.
        /// </summary>
        public async Task<PatternPeriod?> CopyOneDaySchedule(UserSchedule schedule, Guid companyId, List<ScheduleHoursModel> dayHours)
        {           
            return await CreateTempDefinition(dayHours, schedule, companyId);
        }

        /// <summary>
        /// A null userId returns assignments for every user in the company. Tracking is off only
        /// when asNoTracking is true. The tracked default matters to callers that change the
        /// returned rows.
        /// </summary>
        private async Task<List<PatternPeriodApplicationUser>> GetScheduleDefinitions(Guid companyId, DateTime startDate, DateTime endDate, string? userId = null, bool asNoTracking = false)
        {
            var query = _context.PatternPeriodApplicationUser.Where(c => c.PatternPeriod.CompanyId == companyId).AsQueryable();

            if (asNoTracking)
                query = query.AsNoTracking();

            if (userId != null)
                query = query.Where(c => c.UserId == userId).AsQueryable();

            // Keeps assignments overlapping [startDate, endDate] through three cases: spanning the
            // whole range, starting inside it, or ending inside it. A null EndDate counts as
            // open-ended. The order sets precedence: Priority, then newest CreatedDate,
            // then InstanceId, all descending, so callers take the first match.
            return await query.Where(c => c.StartDate <= startDate && (c.EndDate == null || c.EndDate >= endDate) || c.StartDate >= startDate && c.StartDate <= endDate || c.EndDate >= startDate && c.EndDate <= endDate).OrderByDescending(o => o.Priority).ThenByDescending(o => o.CreatedDate).ThenByDescending(o => o.InstanceId).ToListAsync();
        }

        /// <summary>
        /// Builds one UserCacheSchedule per user and per day from startDate to endDate. Only users
        /// with at least one overlapping assignment appear. Each day's assignment is the first one
        /// GetSchedulesBetweenDates keeps for that day. Pattern data comes from one
        /// company-filtered dictionary, so no per-day queries run.
        /// </summary>
        public async Task<List<UserCacheSchedule>> GetUserSchedulesBetweenDates(Guid companyId, DateTime startDate, DateTime endDate, bool asNoTracking = false)
        {
            startDate = startDate.Date;
            endDate = endDate.Date;

            List<UserCacheSchedule> result = new();

            var userPatterns = await GetScheduleDefinitions(companyId, startDate, endDate, asNoTracking: asNoTracking);

            var patternPeriodIdsUserPattern = userPatterns.Select(c => c.PatternPeriodId).Distinct().ToList();

            var patternPeriodIdsUserToFetch = new Dictionary<int, PatternPeriodCacheModel>();
            // Pattern ids are fetched in chunks of 2000 once there are 2000 or more, and the chunk
            // dictionaries are merged. Example: 4500 ids give queries of 2000, 2000 and 500.
            if (patternPeriodIdsUserPattern.Count < 2000)
            {
                patternPeriodIdsUserToFetch = await GetPatternPeriodCacheModelsAsync(companyId, patternPeriodIdsUserPattern);

            }
            else
            {
                var dictList = new List<Dictionary<int, PatternPeriodCacheModel>>();
                foreach (var batch in patternPeriodIdsUserPattern.Batch(2000))
                {
                    var dictweek = await GetPatternPeriodCacheModelsAsync(companyId, batch);
                    dictList.Add(dictweek);
                }
                var mergeDict = dictList.SelectMany(x => x);
                foreach (var model in mergeDict)
                {
                    patternPeriodIdsUserToFetch.Add(model.Key, model.Value);
                }
            }

            // The HashSet makes each user id appear once, however many assignments that user has.
            using var enumerator = userPatterns.Select(c => c.UserId).ToHashSet().GetEnumerator();

            while (enumerator.MoveNext())
            {
                var userId = enumerator.Current;

                var userPatternsFilter = userPatterns.Where(c => c.UserId == userId).ToList();

                foreach (var day in startDate.EachDay(endDate))
                {
                    // GetScheduleDefinitions returns the list in precedence order, so the first
                    // row left after filtering to this day is the winning assignment.
                    var applicableUserDefinition = userPatternsFilter.GetSchedulesBetweenDates(day, day).FirstOrDefault();

                    // A day with no assignment, or whose pattern isn't in the company-filtered
                    // dictionary, gets an empty schedule with just company, user and day.
                    if (applicableUserDefinition != null && patternPeriodIdsUserToFetch.TryGetValue(applicableUserDefinition.PatternPeriodId, out var model))
                    {
                        result.Add(GetUserSchedule(applicableUserDefinition, day, companyId, userId, model));
                    }
                    else
                    {
                        result.Add(new UserCacheSchedule(companyId, userId, day));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Single-user version. Every day in the range gets a row, and days with an assignment load
        /// their pattern through FindPatternAsync, which is one query per such day.
        /// </summary>
        public async Task<List<UserCacheSchedule>> GetUserSchedulesBetweenDates(Guid companyId, string userId, DateTime startDate, DateTime endDate)
        {
            startDate = startDate.Date;
            endDate = endDate.Date;

            List<UserCacheSchedule> result = new();

            var userPatterns = await GetScheduleDefinitions(companyId, startDate, endDate, userId);

            foreach (var day in startDate.EachDay(endDate))
            {
                var applicableUserDefinition = userPatterns.GetSchedulesBetweenDates(day, day).FirstOrDefault();
                result.Add(await GetUserSchedule(applicableUserDefinition, day, companyId, userId));
            }

            return result;
        }

        /// <summary>
        /// Takes the top-precedence assignment covering the day. skipDefaultTimeDefinitionName is
        /// passed through to the name handling in the mapper.
        /// </summary>
        public async Task<UserCacheSchedule> GetUserSchedule(Guid companyId, string userId, DateTime day, bool skipDefaultTimeDefinitionName = false)
        {
            day = day.Date;

            var patternDefinitions = await GetScheduleDefinitions(companyId, day, day, userId);

            var userScheduleDefinition = patternDefinitions.FirstOrDefault();

            return await GetUserSchedule(userScheduleDefinition, day, companyId, userId, skipDefaultTimeDefinitionName);
        }

        /// <summary>
        /// Copies assignment and pattern fields into a new UserCacheSchedule, then fills in the
        /// pattern day picked by the offset. It returns early, with only the fields set so far,
        /// when there is no assignment, the pattern has no days, or the offset is outside the days
        /// list. FindPatternAsync uses FirstAsync, so an assignment whose pattern id matches
        /// nothing throws.
        /// </summary>
        private async Task<UserCacheSchedule> GetUserSchedule(PatternPeriodApplicationUser? userScheduleDefinition, DateTime day, Guid companyId, string userId, bool skipDefaultTimeDefinitionName = false)
        {
            var userSchedule = new UserCacheSchedule(companyId, userId, day);

            if (userScheduleDefinition == null)
            {
                return userSchedule;
            }

            var patternDefinition = await FindPatternAsync(userScheduleDefinition.PatternPeriodId);
            userSchedule.ErpError = userScheduleDefinition.ErpError;
            userSchedule.Guid = userScheduleDefinition.Guid;
            userSchedule.Priority = userScheduleDefinition.Priority;
            userSchedule.ErpStatus = userScheduleDefinition.ErpStatus;
   

            userSchedule.Temp = patternDefinition.Temp;
            userSchedule.EventName = patternDefinition.Name;
            userSchedule.PatternPeriodHash = patternDefinition.Hash;

            if (patternDefinition.Days.Count == 0)
            {
                return userSchedule;
            }

            // The rotation is anchored on GlobalStartDate when it is set, otherwise on the date of
            // the assignment's own start.
            var start = userScheduleDefinition.GlobalStartDate ?? userScheduleDefinition.StartDate.Date;
            var schedulesOffset = 0;
       
            // CalculateOffset combines the stored Offset, the anchor and the target day with the
            // number of days in the pattern to choose a day index.
            schedulesOffset = BasicExtensions.CalculateOffset(userScheduleDefinition.Offset, start, day, patternDefinition.Days.Count);
            if (!patternDefinition.Days.InBounds(schedulesOffset))
                return userSchedule;
            var daySchedule = patternDefinition.Days[schedulesOffset];

            var schedule = daySchedule.Times.Select(c => new Schedule
            {
                WorkTime = c.GetWorkTimeStr(),
                StartTime = c.StartTime.ToShortTime(),
                EndTime = c.EndTime.ToShortTime(),
                WorkTimeTicks = c.TryGetWorkTimeTicks() ?? default,
                OnlyWorkTime = c.OnlyWorkTime,
                Break = c.Break,
                BelongsToWorkTime = c.BelongsToWorkTime,
                Name = ProcessName(c.Name),
                Id = c.Id
            }).ToList();

            // With the skip flag set, a time definition named exactly "Przerwa" or "Praca" gets a
            // null name. Any other name is kept as is.
            string? ProcessName(string? timeDefinitionName)
            {
                bool shouldSkip = skipDefaultTimeDefinitionName
                && (timeDefinitionName is "Przerwa" or "Praca");

                return shouldSkip ? null : timeDefinitionName;
            }

            // The first and last time entries, in Index order from FindPatternQuery, give the
            // day's start and end. Both are null when the day has no times.
            var scheduleStart = daySchedule.Times.FirstOrDefault()?.StartTime;
            var scheduleEnd = daySchedule.Times.LastOrDefault()?.EndTime;

            // Only ticks, start and end are copied into fresh definitions, which is all the two
            // sum helpers are given.
            var sumTicks = new List<PatternDayTimeDefinition>(daySchedule.Times.Select(s => new PatternDayTimeDefinition()
            {
                WorkTimeTicks = s.WorkTimeTicks,
                StartTime = s.StartTime,
                EndTime = s.EndTime
            }).ToList()).CalculateWorkTimeOfTimeDefinitionsTimeSpan();

            var sum = new List<PatternDayTimeDefinition>(daySchedule.Times.Select(s => new PatternDayTimeDefinition()
            {
                WorkTimeTicks = s.WorkTimeTicks,
                StartTime = s.StartTime,
                EndTime = s.EndTime
            }).ToList()).CalculateTimeDefinitionsTimeSpan();

            TimeSpan breakWorkHours = daySchedule.Times.CalculateBreakWorkHours();
            TimeSpan breakHours = daySchedule.Times.CalculateBreakHours();

            userSchedule.ListOfBreaks = daySchedule.Times.GetListOfBreaks().ToList();
            userSchedule.Schedules = schedule;
            userSchedule.BackgroundColor = daySchedule.BackgroundColor;
            userSchedule.DayName = daySchedule.Name;
            userSchedule.UniqueShortcut = daySchedule.UniqueShortcut;
            userSchedule.FontColor = daySchedule.Color;
            userSchedule.ScheduleStart = scheduleStart;
            userSchedule.ScheduleEnd = scheduleEnd;
            userSchedule.SumOfTimeHours = sum;
            userSchedule.SumOfWorkTimeHours = sumTicks;
            userSchedule.BreakWorkHours = breakWorkHours;
            userSchedule.DayOff = daySchedule.DayOff;
            userSchedule.ShowOnAdditional = daySchedule.ShowOnAdditional;
            userSchedule.Sunday = daySchedule.Sunday;
            userSchedule.Holiday = daySchedule.Holiday;
            userSchedule.BreakHours = breakHours;

            return userSchedule;
        }

        /// <summary>
        /// Does the same mapping as the async overload but takes the pattern model from the caller,
        /// so it runs no query. It differs in keeping time names unchanged and not setting Break on
        /// each Schedule.
        /// </summary>
        private UserCacheSchedule GetUserSchedule(PatternPeriodApplicationUser? userScheduleDefinition, DateTime day, Guid companyId, string userId, PatternPeriodCacheModel patternDefinition)
        {
            var userSchedule = new UserCacheSchedule(companyId, userId, day);

            if (userScheduleDefinition == null)
            {
                return userSchedule;
            }

            userSchedule.ErpError = userScheduleDefinition.ErpError;
            userSchedule.Guid = userScheduleDefinition.Guid;
            userSchedule.Priority = userScheduleDefinition.Priority;
            userSchedule.ErpStatus = userScheduleDefinition.ErpStatus;

            userSchedule.Temp = patternDefinition.Temp;
            userSchedule.EventName = patternDefinition.Name;
            userSchedule.PatternPeriodHash = patternDefinition.Hash;

            if (patternDefinition.Days.Count == 0)
            {
                return userSchedule;
            }

            // Same anchor and offset rule as the async overload, so both overloads pick the same
            // pattern day for the same assignment and date.
            var start = userScheduleDefinition.GlobalStartDate ?? userScheduleDefinition.StartDate.Date;
            var schedulesOffset = 0;
            schedulesOffset = BasicExtensions.CalculateOffset(userScheduleDefinition.Offset, start, day, patternDefinition.Days.Count);
            if (!patternDefinition.Days.InBounds(schedulesOffset))
                return userSchedule;
            var daySchedule = patternDefinition.Days[schedulesOffset];

            var schedule = daySchedule.Times.Select(c => new Schedule
            {
                WorkTime = c.GetWorkTimeStr(),
                StartTime = c.StartTime.ToShortTime(),
                EndTime = c.EndTime.ToShortTime(),
                WorkTimeTicks = c.TryGetWorkTimeTicks() ?? default,
                OnlyWorkTime = c.OnlyWorkTime,
                BelongsToWorkTime = c.BelongsToWorkTime,
                Name = c.Name,
                Id = c.Id
            }).ToList();

            var scheduleStart = daySchedule.Times.FirstOrDefault()?.StartTime;
            var scheduleEnd = daySchedule.Times.LastOrDefault()?.EndTime;

            var sumTicks = new List<PatternDayTimeDefinition>(daySchedule.Times.Select(s => new PatternDayTimeDefinition()
            {
                WorkTimeTicks = s.WorkTimeTicks,
                StartTime = s.StartTime,
                EndTime = s.EndTime
            }).ToList()).CalculateWorkTimeOfTimeDefinitionsTimeSpan();

            TimeSpan sum = new List<PatternDayTimeDefinition>(daySchedule.Times.Select(s => new PatternDayTimeDefinition()
            {
                WorkTimeTicks = s.WorkTimeTicks,
                StartTime = s.StartTime,
                EndTime = s.EndTime
            }).ToList()).CalculateTimeDefinitionsTimeSpan();

            // The local names are crossed, but the assignments below still put
            // CalculateBreakWorkHours into BreakWorkHours and CalculateBreakHours into BreakHours,
            // matching the async overload.
            TimeSpan breakHours = daySchedule.Times.CalculateBreakWorkHours();
            TimeSpan breakWorkHours = daySchedule.Times.CalculateBreakHours();

            userSchedule.ListOfBreaks = daySchedule.Times.GetListOfBreaks().ToList();
            userSchedule.Schedules = schedule;
            userSchedule.BackgroundColor = daySchedule.BackgroundColor;
            userSchedule.DayName = daySchedule.Name;
            userSchedule.UniqueShortcut = daySchedule.UniqueShortcut;
            userSchedule.FontColor = daySchedule.Color;
            userSchedule.ScheduleStart = scheduleStart;
            userSchedule.ScheduleEnd = scheduleEnd;
            userSchedule.SumOfTimeHours = sum;
            userSchedule.SumOfWorkTimeHours = sumTicks;
            userSchedule.BreakWorkHours = breakHours;
            userSchedule.DayOff = daySchedule.DayOff;
            userSchedule.ShowOnAdditional = daySchedule.ShowOnAdditional;
            userSchedule.Sunday = daySchedule.Sunday;
            userSchedule.Holiday = daySchedule.Holiday;
            userSchedule.BreakHours = breakWorkHours;

            return userSchedule;
        }

        /// <summary>
        /// Reads one user's covering assignment for the day in a single projection over Users, with
        /// its pattern days and times. Returns null when the user doesn't exist or no assignment
        /// covers the day. skipTemp leaves out temporary patterns. Ties are broken by Priority,
        /// then CreatedDate, then PatternPeriodId, all descending.
        /// </summary>
        public async Task<UserSchedule?> TryGetUserScheduleFromDb(Guid companyId, DateTime day, string userId, bool skipTemp = false)
        {
            day = day.Date;

            #region stupid bullshit

            // The nested anonymous projection brings back only the fields used below. Day and time
            // lists are ordered by Index, so the offset and first/last lookups line up with
            // FindPatternQuery.
            var definitions = await _context.Users.Select(c => new
            {
                c.Id,
                c.DisplayName,

                Pattern = c.PatternPeriod.Select(p => new
                {
                    p.PatternPeriodId,
                    p.CreatedDate,
                    p.SystemCreatedDate,
                    p.StartDate,
                    p.GlobalStartDate,
                    p.EndDate,

                    p.PatternPeriod.CompanyId,

                    p.Priority,

                    p.Offset,

                    p.PatternPeriod.Name,

                    p.PatternPeriod.Temp,

                    Days = p.PatternPeriod.Days.OrderBy(o => o.Index).Select(s => new
                    {
                        s.PatternDay.Color,
                        s.PatternDay.BackgroundColor,
                        WorkTime = s.PatternDay.TimeDefinitions.CalculateWorkTimeOfTimeDefinitions(),
                        WorkTimeSpan = s.PatternDay.TimeDefinitions.CalculateWorkTimeOfTimeDefinitionsTimeSpan(),
                        Sum = s.PatternDay.TimeDefinitions.CalculateTimeDefinitionsTimeSpan().ToShortTime(),
                        s.PatternDay.DayOff,
                        s.PatternDay.Holiday,
                        s.PatternDay.Sunday,
                        Times = s.PatternDay.TimeDefinitions.OrderBy(o => o.Index).Select(t => new
                        {
                            t.StartTime,
                            t.EndTime,
                            t.BelongsToWorkTime,
                        }),
                    }).ToList(),
                })
                .Where(p => !skipTemp || !p.Temp)
                .Where(p => p.CompanyId == companyId)
                .OrderByDescending(o => o.Priority)
                .ThenByDescending(o => o.CreatedDate)
                .ThenByDescending(o => o.PatternPeriodId)
                .FirstOrDefault(p => p.StartDate <= day && (p.EndDate == null || p.EndDate >= day))
            }).FirstOrDefaultAsync(c => c.Id == userId);

            var schedule = definitions?.Pattern;

            #endregion

            if (schedule == null)
                return null;

            // Same anchor rule as GetUserSchedule: GlobalStartDate when set, otherwise StartDate,
            // with the time part dropped before the offset is calculated.
            var start = schedule.GlobalStartDate ?? schedule.StartDate;
            var offset = BasicExtensions.CalculateOffset(schedule.Offset, start.Date, day, schedule.Days.Count);
            // A pattern with no days leaves daySchedule null. The fields below then fall back to
            // null or false.
            var daySchedule = schedule.Days.Count > 0 ? schedule.Days[offset] : null;
            // DayIndex keeps the computed offset. CreateTempDefinition later uses it to pick the
            // same pattern day.
            var userSchedule = new UserSchedule
            {
                Offset = schedule.Offset,
                CreatedDate = schedule.CreatedDate,
                GlobalStartDate = schedule.GlobalStartDate,
                PatternPeriodId = schedule.PatternPeriodId,
                UserId = userId,
                StartTime = daySchedule?.Times.FirstOrDefault()?.StartTime,
                EndTime = daySchedule?.Times.LastOrDefault()?.EndTime,
                Name = schedule.Name,
                Color = daySchedule?.Color,
                BackgroundColor = daySchedule?.BackgroundColor,
                WorkTime = daySchedule?.WorkTime,
                WorkTimeSpan = daySchedule?.WorkTimeSpan,
                Sum = daySchedule?.Sum,
                DayOff = daySchedule?.DayOff ?? false,
                Priority = schedule.Priority,
                Holiday = daySchedule?.Holiday ?? false,
                Sunday = daySchedule?.Sunday ?? false,
                DayIndex = offset,
                ScheduleBelongs = daySchedule?.Times.FirstOrDefault()?.BelongsToWorkTime
            };

            return userSchedule;
        }

        
        /// <summary>
        /// Maps card values to user ids for one HR component, looked up by name (ignoring case) in
        /// the cache for the company. An unknown component name gives an empty list. Only values
        /// valid on dateToCheck count.
        /// </summary>
        public async Task<List<UserWorkTimeCard>> GetUsersCards(List<string> rcpCards, string rcpElementName, Guid companyId, DateTime dateToCheck)
        {
            var hrModel = _cacheManager.HrComponentCache.GetCache().FirstOrDefault(c => c.Name.Equals(rcpElementName, StringComparison.OrdinalIgnoreCase) && c.CompanyId == companyId);
            if (hrModel == null)
                return new();
            // A value is valid on dateToCheck when both hold: its start is null or on or before
            // that date, and its end is null or on or after it. Example: start null and end the
            // day after dateToCheck matches, while an end the day before does not.
            return await _context.HrComponentUserValue
                .Where(c => 
                    c.HrComponentUser.HrComponentModelId == hrModel.Id
                    && rcpCards.Contains(c.Value) 
                    && ((c.EndDate == null && (c.StartDate == null || c.StartDate <= dateToCheck)) || ((c.StartDate <= dateToCheck || c.StartDate == null) && c.EndDate >= dateToCheck)))
                .Select(c => new UserWorkTimeCard
                {
                    CardId = c.Value,
                    UserId = c.HrComponentUser.ApplicationUserId
                }).ToListAsync();            
        }

        #region get cache model
        /// <summary>
        /// Shared projection from pattern periods into cache models. Days are ordered by Index, and
        /// times within a day by Index, so list positions match the offsets from CalculateOffset. A
        /// null DictionaryId becomes time Id 0.
        /// </summary>
        private IQueryable<PatternPeriodCacheModel> FindPatternQuery()
        {
            return _context.PatternPeriods.Select(c => new PatternPeriodCacheModel
            {
                Id = c.Id,
                Name = c.Name,
                Temp = c.Temp,
                CreatedDate = c.CreatedDate,
                ErpId = c.ErpId,
                IsActive = c.IsActive,
                CompanyId = c.CompanyId,
                Hash = c.Hash,
                Days = c.Days.OrderBy(d => d.Index).Select(day => new PatternPeriodDayCacheModel
                {
                    Color = day.PatternDay.Color,
                    Holiday = day.PatternDay.Holiday,
                    Id = day.PatternDay.Id,
                    Index = day.Index,
                    Sunday = day.PatternDay.Sunday,
                    ShowOnAdditional = day.PatternDay.ShowOnAdditional,
                    Name = day.PatternDay.Name,
                    UniqueShortcut = day.PatternDay.UniqueShortcut,
                    BackgroundColor = day.PatternDay.BackgroundColor,
                    DayOff = day.PatternDay.DayOff,
                    Times = day.PatternDay.TimeDefinitions.OrderBy(t => t.Index).Select(time => new PatternPeriodTimeCacheModel
                    {
                        Id = time.DictionaryId ?? 0,
                        BelongsToWorkTime = time.BelongsToWorkTime,
                        Index = time.Index,
                        CustomName = time.CustomName,
                        EndTime = time.EndTime,
                        StartTime = time.StartTime,
                        WorkTimeTicks = time.WorkTimeTicks,
                        OnlyWorkTime = time.OnlyWorkTime,
                        Break = time.Break,
                    }).ToList()
                }).ToList()
            });
        }

        /// <summary>
        /// Not filtered by company. FirstAsync throws when no pattern has that id.
        /// </summary>
        public async Task<PatternPeriodCacheModel> FindPatternAsync(int patternId)
        {
            return await FindPatternQuery().FirstAsync(p => p.Id == patternId);
        }

        /// <summary>
        /// Ids that match no pattern are simply missing from the dictionary.
        /// </summary>
        public async Task<Dictionary<int, PatternPeriodCacheModel>> FindPatternsAsync(params IEnumerable<int> patternIds)
        {
            return await FindPatternQuery().Where(x => patternIds.Contains(x.Id)).ToDictionaryAsync(x => x.Id);
        }

        /// <summary>
        /// Limits the patterns to the company and the requested ids. AsSplitQuery loads the nested
        /// day and time collections in separate SQL statements.
        /// </summary>
        public async Task<Dictionary<int, PatternPeriodCacheModel>> GetPatternPeriodCacheModelsAsync(Guid companyId, IEnumerable<int> periodIds, CancellationToken cancellationToken = default)
        {
            var query = FindPatternQuery().AsSplitQuery();
            var periodsToGet = query.Where(x => x.CompanyId == companyId && periodIds.Contains(x.Id));
            var periodsDict = await periodsToGet.AsNoTracking().ToDictionaryAsync(p => p.Id, cancellationToken);

            return periodsDict;
        }
        #endregion

        /// <summary>
        /// Lists every assignment of the user in the company that overlaps the given range by date.
        /// Priority doesn't filter the list, so all competing assignments are returned for display.
        /// </summary>
        public async Task<List<PatternPeriodConflictResponse>> GetPeriodPatternConflicts(UnixTimestamp start, UnixTimestamp end, string userId, Guid companyId)
        {
            var startDate = start.ToDateTime().Date;
            var endDate = end.ToDateTime().Date;

            // Two ranges overlap when the assignment starts on or before endDate and has no end or
            // ends on or after startDate.
            return await _context.PatternPeriodApplicationUser
                .Where(c => c.UserId == userId && c.PatternPeriod.CompanyId == companyId)
                .Where(c => c.StartDate <= endDate && (c.EndDate == null || c.EndDate >= startDate))
                .Select(c => new PatternPeriodConflictResponse
                {
                    Priority = c.Priority,
                    DisplayName = c.User.DisplayName,
                    Name = c.PatternPeriod.Name,
                    StartDate = c.StartDate.ToUnixTimestamp(),
                    EndDate = c.EndDate.ToUnixTimestamp(),
                    CreatedDate = c.CreatedDate.ToUnixTimestamp()
                })
                .ToListAsync();
        }

        /// <summary>
        /// Looks for an existing period by ERP id. A day off needs only a matching ERP id and
        /// company. A working day also needs a non-temporary period with a day named patternName
        /// that has a time definition with exactly these start and end times. When periodsFromDb is
        /// given it is searched instead of the database. A null erpId never matches.
        /// </summary>
        public async ValueTask<PatternPeriod?> SetPeriodPatternByName(Guid companyId, int? erpId, TimeSpan? timeStart, TimeSpan? timeEnd, string patternName, bool dayOff, List<PatternPeriod>? periodsFromDb = null, List<PatternDay>? patternDays = null)
        {
            var pattern = periodsFromDb != null
                ? dayOff
                    ? periodsFromDb.FirstOrDefault(c => erpId != null && c.ErpId == erpId && c.CompanyId == companyId) 
                    : periodsFromDb.FirstOrDefault(c => !c.Temp && erpId != null && c.ErpId == erpId && 
                        c.Days.Any(d => 
                            d.PatternDay.TimeDefinitions.Any(t => t.StartTime == timeStart && t.EndTime == timeEnd) && d.PatternDay.Name == patternName)
                    )
                : 
                !dayOff 
                    ? await _context.PatternPeriods.AsNoTracking().FirstOrDefaultAsync(c => !c.Temp && erpId != null && c.ErpId == erpId && c.CompanyId == companyId && c.Days.Any(d => d.PatternDay.TimeDefinitions.Any(t => t.StartTime == timeStart && t.EndTime == timeEnd) && d.PatternDay.Name == patternName)) 
                    : await _context.PatternPeriods.AsNoTracking().FirstOrDefaultAsync(c => erpId != null && c.ErpId == erpId && c.CompanyId == companyId);

            if (pattern != null) return pattern;

            PatternDay? day;

            // The template day must be neither Temp nor ErpTemp. The passed patternDays list, when
            // given, replaces the database lookup.
            if (patternDays == null)
                day = await _context.PatternDays.AsNoTracking().FirstOrDefaultAsync(d => d.Name == patternName && !d.Temp && !d.ErpTemp);
            else
                day = patternDays.FirstOrDefault(d => d.Name == patternName && !d.Temp && !d.ErpTemp);

            // Without a named template day there is nothing to copy, so no period is built.
            if (day == null)
            {
                return null;
            }

            // The new period is temporary, has a single day and is stamped with erpId. It is not
            // added to the context, so saving it is up to the caller.
            var sPattern = new PatternPeriod()
            {
                CompanyId = companyId,
                Name = patternName,
                Temp = true,
                CreatedDate = DateTime.Now,
                IsActive = true,
                ErpId = erpId,
                Days = new List<PatternPeriodPatternDay>(1)
                {
                    new()
                    {
                        // The copied day keeps the template's colours, flags and ErpId, and DayOff
                        // is always false. A day off gets no time definitions. Otherwise it gets
                        // one definition from timeStart to timeEnd, with missing times as zero and
                        // work ticks from CalculateWorkTime.
                        PatternDay = new PatternDay
                        {
                            Color = day.Color,
                            CompanyId = companyId,
                            Holiday = day.Holiday,
                            Name = day.Name,
                            Sunday = day.Sunday,
                            DayOff = false,
                            Temp = true,
                            BackgroundColor = day.BackgroundColor,
                            ErpId = day.ErpId,
                            TimeDefinitions = dayOff ? null : new List<PatternDayTimeDefinition>(1)
                            {
                                new() { StartTime = timeStart ?? TimeSpan.Zero, EndTime = timeEnd ?? TimeSpan.Zero, WorkTimeTicks = Domain.Helpers.DateTimeExtensions.CalculateWorkTime(timeStart, timeEnd)?.Ticks },
                            }
                        }
                    }
                }
            };

            // The hash is filled from the finished aggregate. CreateTempDefinition matches this
            // same Hash value against stored periods.
            sPattern.CalculateHashFromAggregate();

            return sPattern;
        }
    }
}
