/*
 * Keeps each company's work-time import settings and its reminder and no-entry settings, reads one
 * user's work-time entries for a day from the in-memory cache, and checks whether a remote-work
 * entry is covered by an accepted request. Database changes all go through the shared _context.
 * Import-setting and reminder-setting changes are only staged, so the caller must save them. The
 * no-entry settings update and the no-entrance notice run save on their own. Reads of work-time
 * entries and requests come from cache services, not the database, so they reflect only what those
 * caches hold.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Configuration;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Overtimes;
using Application.Core.Services;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Solid.UserEntities;
using Application.Core.Solid.WorkTimeSchedule;
using Application.Core.Email;
using Application.Signalr;
using DevExtreme.AspNet.Data;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using Domain.Helpers;
using Domain.WorkTimes;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using AutoMapper.QueryableExtensions;
using DevExtreme.AspNet.Data.ResponseModel;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Threading;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;

namespace Infrastructure.Repositories
{
    internal sealed partial class WorkTimeRepository : IWorkTimeRepository
    {
        /// <summary>
        /// Text given to the rejection when the single-id overload is used; the list overload only
        /// sends a text when its caller passes one.
        /// </summary>
        private const string RejectText = "Wniosek anulowany w związku z przeliczeniem RCP";
        private readonly IAppDbContext _context;
        private readonly IScheduleRepository _scheduleRepository;
        private readonly IUserApplicationRepository _userApplicationRepository;
        private readonly ICacheService<WorkTime, WorkTimeCacheModel> _workTimeCache;
        private readonly ICacheService<UserApplication, UserApplicationCacheModel> _userApplicationCache;
        private readonly ICache _cache;
        private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
        private readonly ICalendarEventConflictManager _conflictManager;
        private readonly Application.Core.Repositories.Overtimes.IOvertimeManager _overtimeManager;
        private readonly ICacheManager _cacheManager;
        private readonly IWorkTimeScheduleRepository _workTimeScheduleRepository;
        private readonly IEmailService _emailService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUserRepository _userRepository;
        private readonly IWorkTimeService _workTimeService;
        private readonly IUserService _userService;
        private readonly ICalendarDayService _calendarDayService;
        private readonly ISender _mediator;
        private readonly ICurrentUserService _currentUserService;
        private readonly ILogger<WorkTimeRepository> _logger;
        private readonly IWorkTimeScheduleDxManager _workTimeScheduleDxManager;
        private readonly RcpParadoxConfiguration _settingsParadox;
        private readonly CalendarOptions _calendarOptions;
        private readonly IDateTime _dateTime;
        private readonly BackgroundTaskOptions _backgroundTaskOptions;
        private readonly IAppHubService _hubService;
        private readonly IRoundingOptionsProvider _roundingOptionsProvider;

        public WorkTimeRepository(
            IAppDbContext context,
            IScheduleRepository scheduleRepository,
            IUserApplicationRepository userApplicationRepository,
            ICacheService<WorkTime, WorkTimeCacheModel> workTimeCache,
            ICacheService<UserApplication, UserApplicationCacheModel> userApplicationCache,
            ICache cache,
            ICacheService<Domain.Application, ApplicationBase> applicationCache,
            ICalendarEventConflictManager conflictManager,
            IOvertimeManager overtimeManager,
            ICacheManager cacheManager,
            IWorkTimeScheduleRepository workTimeScheduleRepository,
            IEmailService emailService,
            IUnitOfWork unitOfWork,
            IOptions<CalendarOptions> calendarOptions,
            IUserRepository userRepository,
            IWorkTimeService workTimeService,
            IUserService userService,
            ICalendarDayService calendarDayService,
            IOptions<RcpParadoxConfiguration> settingsParadox,
            ISender mediator,
            ICurrentUserService currentUserService,
            ILogger<WorkTimeRepository> logger,
            IWorkTimeScheduleDxManager workTimeScheduleDxManager,
            IDateTime dateTime,
            IOptions<BackgroundTaskOptions> backgroundTaskOptions,
            IAppHubService hubService,
            IRoundingOptionsProvider roundingOptionsProvider)
        {
            _context = context;
            _scheduleRepository = scheduleRepository;
            _userApplicationRepository = userApplicationRepository;
            _workTimeCache = workTimeCache;
            _userApplicationCache = userApplicationCache;
            _cache = cache;
            _applicationCache = applicationCache;
            _conflictManager = conflictManager;
            _overtimeManager = overtimeManager;
            _cacheManager = cacheManager;
            _workTimeScheduleRepository = workTimeScheduleRepository;
            _emailService = emailService;
            _unitOfWork = unitOfWork;
            _userRepository = userRepository;
            _workTimeService = workTimeService;
            _userService = userService;
            _calendarDayService = calendarDayService;
            _mediator = mediator;
            _currentUserService = currentUserService;
            _logger = logger;
            _workTimeScheduleDxManager = workTimeScheduleDxManager;
            _dateTime = dateTime;
            _hubService = hubService;
            // Each options Value is read once here and kept for the life of this instance.
            _backgroundTaskOptions = backgroundTaskOptions.Value;
            _settingsParadox = settingsParadox.Value;
            _calendarOptions = calendarOptions.Value;
            _roundingOptionsProvider = roundingOptionsProvider;
        }

        public async Task RemoveImportConfiguration(int id)
        {
            // The entity is loaded with tracking, which Remove below needs in order to stage the
            // deletion.
            var importConfig = await _context.WorkTimeImportConfigurations.FirstOrDefaultAsync(c => c.Id == id);
            if(importConfig == null)
            {
                // A missing id throws instead of silently doing nothing. The removal is staged and
                // only takes effect when the caller saves.
                throw new SepException($"WorkTime import configuration with id {id} not found");
            }

            _context.WorkTimeImportConfigurations.Remove(importConfig);
        }

        public async Task AddImportConfiguration(WorkTimeImportConfigurationCreateResource item, Guid companyId)
        {
            // A null ImportStartDate stays null; only a given value is converted to a DateTime.
            var workTimeImportConfiguration = new WorkTimeImportConfiguration
            {
                CompanyId = companyId,
                Type = item.Type,
                Sql = item.Sql,
                ConnectionString = item.ConnectionString,
                FilePath = item.FilePath,
                ImportStartDate = item.ImportStartDate?.ToDateTime(),
                UserIdIndexLength = item.UserIdIndexLength,
                UserIdIndexStart = item.UserIdIndexStart
            };

            // Staged only; nothing is written until the caller saves.
            await _context.WorkTimeImportConfigurations.AddAsync(workTimeImportConfiguration);
        }

        public async Task<IEnumerable<WorkTimeImportConfigurationDto>> GetImportConfigurations(Guid companyId)
        {
            // The query maps each row to a DTO as part of the query, and a company with no
            // configurations gets an empty list rather than null.
            var result = await _context.WorkTimeImportConfigurations.Where(c => c.CompanyId == companyId)
                .Select(c => new WorkTimeImportConfigurationDto
                {
                    Id = c.Id,
                    Type = c.Type,
                    Sql = c.Sql,
                    ConnectionString = c.ConnectionString,
                    FilePath = c.FilePath,
                    ImportStartDate = c.ImportStartDate.ToUnixTimestamp(),
                    UserIdIndexLength = c.UserIdIndexLength,
                    UserIdIndexStart = c.UserIdIndexStart
                }).ToListAsync();

            return result;
        }

        /// <summary>
        /// Time comes from the injected clock so tests or callers can control what "today" is.
        /// </summary>
        public DateTime GetTodayDate() => _dateTime.Today;

        public List<WorkTimeCacheModel> GetWorkTimesToday(string userId, Guid companyId)
        {
            var today = GetTodayDate();
            // Entries match when their date is the injected clock's today or the system clock's
            // today; when both agree, that is one day. Sorting is newest entrance first, and
            // entries with no entrance sort last because a null counts as the smallest value.
            return _cacheManager.WorkTimeCache.GetCache()
                .Where(c => c.CompanyId == companyId)
                .Where(c => c.UserId == userId)
                .Where(c => c.Date.Date == today || c.Date.Date == DateTime.Today)
                .OrderByDescending(c => c.Entrance)
                .ToList();
        }

        public List<WorkTimeCacheModel> GetWorkTimes(DateTime dateTime, string userId, Guid companyId)
        {
            // Entries read before 06:00 also match the previous day, so a night shift that began
            // yesterday is still returned. For example, 03:30 on the 5th matches entries dated the
            // 4th and the 5th; 06:00 or later matches only the 5th.
            var refreshDate = dateTime.Hour < 6 ? dateTime.Date.AddDays(-1) : dateTime.Date;
            // Only the date part of dateTime is compared, so 03:30 and 23:00 on the same day
            // differ only in whether the previous day is also included.
            return _cacheManager.WorkTimeCache.GetCache()
                .Where(c => c.CompanyId == companyId)
                .Where(c => c.UserId == userId)
                .Where(c => c.Date.Date == refreshDate || c.Date.Date == dateTime.Date)
                .OrderByDescending(c => c.Entrance)
                .ToList();
        }

        public List<WorkTimeCacheModel> GetWorkTimes(DateOnly dateOnly, string userId, Guid companyId)
        {
            // Three cases match, for example with dateOnly the 5th: an entrance on the 4th that
            // still has no exit, any entry dated the 5th, or an entry whose exit falls on the 5th,
            // such as entering at 22:00 on the 4th and leaving at 06:00 on the 5th.
            var result = _cacheManager.WorkTimeCache.GetCache()
                .Where(c => c.CompanyId == companyId)
                .Where(c => c.UserId == userId)
                .Where(c => (c.Entrance.HasValue
                        && c.Entrance.Value.Date == dateOnly.ToDateTime(TimeOnly.MinValue).AddDays(-1)
                        && !c.Exit.HasValue) //Last day entrance will be included only if it is missing exit
                || c.Date.Date == dateOnly.ToDateTime(TimeOnly.MinValue)
                || (c.Exit.HasValue && c.Exit.Value.Date == dateOnly.ToDateTime(TimeOnly.MinValue)))
                .OrderByDescending(c => c.Entrance).ToList();
            return result;
        }

        public async Task RejectApplicationsForRecalculatedWorkTimes(int workTimeId, Guid companyId)
        {
            // Wraps the id in a one-item list so both overloads share one path, and always
            // supplies RejectText.
            await RejectApplicationsForRecalculatedWorkTimes(new List<int> { workTimeId }, companyId, RejectText);
        }

        /// <summary>
        /// The token only cancels the configuration query; the request check that follows reads the
        /// cache synchronously.
        /// </summary>
        public async Task<bool> CanCreateRemoteWorkTimeAsync(Guid companyId, string userId, DateTime startTime, DateTime? endTime, WorkTimeType timeType, CancellationToken cancellationToken = default)
        {
            // Time types that do not require a remote-work request are always allowed, so the
            // switch below only ever sees the four remote types.
            if (!timeType.RequiresRemoteWorkApplication())
            {
                return true;
            }

            // The configuration is only read here, so it is not tracked and nothing about it gets
            // saved.
            var configuration = await _context.WorkTimeConfigurations
                .AsNoTracking()
                .FirstOrDefaultAsync(c => c.CompanyId == companyId, cancellationToken);

            // A company with no work-time configuration places no restriction on remote entries.
            if (configuration is null)
            {
                return true;
            }

            // Each remote type is checked against its own switch and request type, so turning off
            // one of them does not affect the other three.
            return timeType switch
            {
                WorkTimeType.WorkFromHome => ValidateRemoteWorkTimeApplication(
                    userId,
                    startTime,
                    endTime,
                    configuration.WorkTimeRemoteAcceptanceApplicationSwitch,
                    configuration.WorkTimeRemoteAcceptanceApplicationId),
                WorkTimeType.OccasionalWorkFromHome => ValidateRemoteWorkTimeApplication(
                    userId,
                    startTime,
                    endTime,
                    configuration.WorkTimeRemoteOccasionalAcceptanceApplicationSwitch,
                    configuration.WorkTimeRemoteOccasionalAcceptanceApplicationId),
                WorkTimeType.WorkingRemotely => ValidateRemoteWorkTimeApplication(
                    userId,
                    startTime,
                    endTime,
                    configuration.WorkTimeRemotePresenceAcceptanceApplicationSwitch,
                    configuration.WorkTimeRemotePresenceAcceptanceApplicationId),
                WorkTimeType.OccasionalWorkingRemotely => ValidateRemoteWorkTimeApplication(
                    userId,
                    startTime,
                    endTime,
                    configuration.WorkTimeRemotePresenceOccasionalAcceptanceApplicationSwitch,
                    configuration.WorkTimeRemotePresenceOccasionalAcceptanceApplicationId),
                _ => throw new ArgumentOutOfRangeException(nameof(timeType), timeType, "Provided time type is not supported.")
            };
        }

        /// <summary>
        /// Only requests of the given type, owned by userId and in accepted status are searched,
        /// and they come from the cached list, not the database.
        /// </summary>
        private bool ValidateRemoteWorkTimeApplication(string userId, DateTime startTime, DateTime? endTime, bool configurationSwitch,
            int? applicationId)
        {
            // With the switch off or no request type set, remote work of this kind needs no
            // request.
            if (!configurationSwitch || !applicationId.HasValue)
            {
                return true;
            }

            var cache = _userApplicationCache.GetCache();
            // A timed request must contain the start instant; a date-only request covers whole
            // days, and its end is stretched to the last tick of the end date. For example, an end
            // date of the 10th covers up to 23:59:59.9999999 on the 10th.
            var application = cache.FirstOrDefault(x => x.ApplicationId == applicationId &&
                                                                x.OwnerId == userId
                                                                && (x.HasTime() && x.StartTime.Value <= startTime && x.EndTime.Value >= startTime ||
                                                                x.StartDate <= startTime && x.EndDate.Date.AddDays(1).AddTicks(-1) >= startTime)
                                                                && x.Status == ApplicationStatus.Zaakceptowany);
            // An open entry with no exit needs only its start to be covered.
            if (application is not null && !endTime.HasValue)
            {
                return true;
            }
            if (application is not null)
            {
                // For a closed entry, the end must be covered by the same request that covered the
                // start; an exit outside it returns false even though the start matched.
                if (application.HasTime())
                {
                    // For example, a timed request from 08:00 to 16:00 with an entry from 09:00 to
                    // 17:00 returns false, because the exit lies outside the request.
                    return application.StartTime.Value <= endTime.Value && application.EndTime.Value >= endTime.Value;
                }
                // For example, a request dated from the 1st to the 3rd accepts an exit at 22:00 on
                // the 3rd, but refuses one at 01:00 on the 4th.
                return application.EndDate.Date.AddDays(1).AddTicks(-1) >= endTime.Value && application.StartDate <= endTime.Value;
            }
            // Reached when no accepted request covers the start, so the entry is refused whatever
            // its end is.
            return false;
        }
        /// <summary>
        /// A null rejectedText is passed on unchanged; only the single-id overload fills in a
        /// default.
        /// </summary>
        public async Task RejectApplicationsForRecalculatedWorkTimes(List<int> workTimeIds, Guid companyId, string? rejectedText = null)
            => await CloseUserApplicationsOnWorkTime(companyId, workTimeIds, rejectedText);

        public DatesCompareModel GetRecalculateWorkTimeDaysFromConfig()
        {
            // The window begins on the first day of the month containing today minus the tolerance
            // and ends on the last day of the current month. For example, with a tolerance of 10
            // on 5 March, it runs from 1 February to 31 March.
            var startDate = DateTime.Today.AddDays((_calendarOptions.RecalculateWorkTimeDayTolerance) * -1).GetFirstDayOfMonth();
            // Both ends of the window use the system clock directly, not the injected _dateTime
            // that GetTodayDate uses.
            var endDate = DateTime.Today.GetLastDayOfMonth();

            return new DatesCompareModel(startDate, endDate);
        }

        private WorkTimeConfiguration? GetWorkTimesConfiguration(Guid companyId)
        {
            // Returns null when the company has no configuration; callers treat that as "no
            // restrictions".
            return _context.WorkTimeConfigurations.AsNoTracking().FirstOrDefault(c => c.CompanyId == companyId);
        }

        /// <summary>
        /// The remote-work request types that the company's configuration switches on.
        /// </summary>
        private List<int> GetApplicationsAcceptanceIdsToReject(WorkTimeCacheModel workTime)
        {
            var configuration = GetWorkTimesConfiguration(workTime.CompanyId);
            if (configuration is null) { return new List<int>(); }

            // Ids are added in the order of the four checks below. If two switches point at the
            // same request type, that id appears twice.
            var ids = new List<int>();
            if (configuration.WorkTimeRemoteAcceptanceApplicationSwitch && configuration.WorkTimeRemoteAcceptanceApplicationId.HasValue)
                ids.Add(configuration.WorkTimeRemoteAcceptanceApplicationId.Value);
            if (configuration.WorkTimeRemoteOccasionalAcceptanceApplicationSwitch && configuration.WorkTimeRemoteOccasionalAcceptanceApplicationId.HasValue)
                ids.Add(configuration.WorkTimeRemoteOccasionalAcceptanceApplicationId.Value);
            if (configuration.WorkTimeRemotePresenceAcceptanceApplicationSwitch && configuration.WorkTimeRemotePresenceAcceptanceApplicationId.HasValue)
                ids.Add(configuration.WorkTimeRemotePresenceAcceptanceApplicationId.Value);
            if (configuration.WorkTimeRemotePresenceOccasionalAcceptanceApplicationSwitch && configuration.WorkTimeRemotePresenceOccasionalAcceptanceApplicationId.HasValue)
                ids.Add(configuration.WorkTimeRemotePresenceOccasionalAcceptanceApplicationId.Value);
            return ids;
        }

        /// <summary>
        /// The check always passes for an entry that is still open or whose exit lies in the
        /// future. Otherwise it compares the minutes since the exit with the tolerance. With a
        /// tolerance of 30 and an exit at 10:00, a check at 10:30 gives 30 and passes, while a
        /// check at 10:31 fails.
        /// </summary>
        private async Task<bool> ToleranceValid(WorkTimeCacheModel workTime, int scheduleTimeTolerance)
        {
            var currentDate = _dateTime.Now;
            if (!workTime.Exit.HasValue) { return true; }
            if (currentDate < workTime.Exit.Value) { return true; }
            return (currentDate - workTime.Exit.Value).TotalMinutes <= scheduleTimeTolerance;
        }

        public async Task UpdateOpenedWorkTimesMailReminderConfiguration(GetOpenedWorkTimesMailReminderConfigurationResource model, Guid companyId)
        {
            // The roles are loaded with the configuration so that Clear below acts on the rows
            // already stored. SingleOrDefault throws if a company has more than one configuration.
            var conf = await _context.WorkTimeConfigurations.Include(c => c.OpenedWorkTimesReminderRoles)
                .SingleOrDefaultAsync(c => c.CompanyId == companyId);

            if (conf is null)
            {
                // A company with no configuration gets a new one here, so the update also works as
                // a create.
                conf = new WorkTimeConfiguration { CompanyId = companyId };
                await _context.WorkTimeConfigurations.AddAsync(conf);
            }

            // These values are only set on the tracked entity; they reach the database when the
            // caller saves.
            conf.OpenedWorkTimesMailReminder = model.Enabled;
            conf.OpenedWorkTimesMailReminderDayTolerance = model.DayTolerance;
            conf.OpenedWorkTimesMailReminderScheduleTimeTolerance = model.ScheduleTimeTolerance;

            // Existing roles are cleared before the list is replaced, so none of the old links
            // remain. Order keeps the position of each role id as it was given.
            conf.OpenedWorkTimesReminderRoles.Clear();
            // The index of each id becomes its Order. For example, RoleIds [7, 3] gives role 7 the
            // Order 0 and role 3 the Order 1. A repeated id produces two links.
            conf.OpenedWorkTimesReminderRoles = model.RoleIds
                .Select((roleId, index) => new WorkTimeConfigurationOpenedWorkTimesMailReminderRole { RoleId = roleId, Order = index}).ToList();
        }

        private async Task<List<WorkTimeNotification>> GetWorkTimeNotifications(Guid companyId, List<int> roleIds, List<string> userIdsToNotify)
            => await CreateWorkTimeNotifications(companyId, roleIds, userIdsToNotify);

        public async Task CreateNoEntranceNotifications(Guid companyId)
        {
            var configuration = await GetNoEntryToleranceConfiguration(companyId);
            // "Now" comes from the system clock here, not the injected _dateTime.
            var userIdsToNotify = await _workTimeService.GetUserIdsToNotifyAboutLackOfWorkTimes(companyId, DateTime.Now, configuration.NoEntryToleranceTime);

            // Nothing is written when nobody needs a notice.
            if (!userIdsToNotify.Any())
                return;

            // Notices are built for the configured roles and the users found above; an empty
            // result is checked again because building them can still yield nothing.
            var notificationsToSave = await GetWorkTimeNotifications(companyId, configuration.RoleIds.ToList(), userIdsToNotify);

            if (!notificationsToSave.Any())
                return;

            await _context.WorkTimeNotifications.AddRangeAsync(notificationsToSave);
            // This save also writes any other changes already staged on the same context.
            await _context.SaveChangesAsync();
        }

        public async Task UpdateNoEntryToleranceConfiguration(Guid companyId, NoEntryToleranceConfigurationDto configurationDto)
        {
            // Uses the same load-or-create pattern as the reminder update, with the no-entry roles
            // loaded so they can be cleared.
            var conf = await _context.WorkTimeConfigurations.Include(c => c.NoEntryToleranceRoles)
                .SingleOrDefaultAsync(c => c.CompanyId == companyId);

            if (conf is null)
            {
                conf = new WorkTimeConfiguration { CompanyId = companyId };
                await _context.WorkTimeConfigurations.AddAsync(conf);
            }

            conf.NoEntryToleranceTime = configurationDto.NoEntryToleranceTime;

            // Same replacement as for reminder roles. This method saves the changes itself.
            conf.NoEntryToleranceRoles.Clear();
            conf.NoEntryToleranceRoles = configurationDto.RoleIds
                .Select((roleId, index) => new WorkTimeConfigurationNoEntryRole { RoleId = roleId, Order = index }).ToList();

            // Unlike the reminder update, this saves right away, together with anything else
            // staged on the shared context.
            await _context.SaveChangesAsync();
        }
    }
}
