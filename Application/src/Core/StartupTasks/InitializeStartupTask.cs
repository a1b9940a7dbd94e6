/*
 * Runs once as a hosted background service to bring the database and in-memory caches into a ready
 * state before the application is used. ExecuteAsync calls the static RunStartup, which applies
 * schema migrations and then walks a series of one-shot data fixes gated by flags on the single
 * MigrationHelper row. Each fix clears its own flag and saves, so finished fixes are skipped on
 * later starts. Between the fixes it loads the caches in parallel, registers with the broker and
 * queues schedule-seeding jobs. Completion is signalled through StartupTaskContext only after
 * RunStartup returns without throwing.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Application.Abstractions;
using Application.Core.Authorization;
using Application.Core.BackgroundTasks;
using Application.Core.Configuration;
using Application.Core.Container;
using Application.Core.Helpers;
using Domain.ApplicationModel;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Delegation;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Domain;
using Domain.Common;
using Domain.Dinners;
using Domain.Enums;
using Domain.Helpers;
using Domain.Translations;
using Domain.WorkTimes;
using MailKit.Security;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Application.CaApplication.Broker;
using Application.Core.Repositories.Job;

namespace Application.Core.StartupTasks;

public partial class InitializeStartupTask : BackgroundService, IStartupTask
{
    /// <summary>
    /// Shared completion signal; MarkTaskAsComplete is called on it at the end of ExecuteAsync,
    /// after the startup work.
    /// </summary>
    private readonly StartupTaskContext _startupTaskContext;
    private readonly ILogger<InitializeStartupTask> _logger;
    /// <summary>
    /// Consulted once in ExecuteAsync; when it reports the cache as disabled, the whole of
    /// RunStartup is skipped.
    /// </summary>
    private readonly ICacheSettingsManager _cacheSettings;

    /// <summary>
    /// Root provider injected into the service. RunStartup and the Load* helpers create their own
    /// scopes from it, because scoped services such as IAppDbContext cannot be resolved straight
    /// from the root.
    /// </summary>
    private IServiceProvider Services { get; }

    public InitializeStartupTask(StartupTaskContext startupTaskContext, IServiceProvider services,
        ILogger<InitializeStartupTask> logger, ICacheSettingsManager cacheSettings)
    {
        _startupTaskContext = startupTaskContext;
        _logger = logger;
        _cacheSettings = cacheSettings;
        Services = services;
    }

    /// <summary>
    /// Completion is marked whether or not RunStartup ran. If RunStartup throws, the exception
    /// leaves this method before MarkTaskAsComplete, so the context is never marked complete.
    /// </summary>
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        _logger.LogInformation("Execute initialize background task.");
        if (!_cacheSettings.Disabled())
        {
            await RunStartup(stoppingToken, Services, _logger);
        }

        _logger.LogInformation("Initialize background task is completed.");
        // Forces a full collection and waits for pending finalizers before signalling completion,
        // so memory held by the migration and cache-loading scopes is reclaimed first.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        _startupTaskContext.MarkTaskAsComplete();
    }
    /// <summary>
    /// Static and generic over the logger category, so it can be called with any ILogger&lt;T&gt;,
    /// not only from ExecuteAsync. Order matters: schema first, then the flag-gated fixes, then the
    /// cache load, then the fixes that read the cache, then broker registration and job queuing.
    /// </summary>
    public static async Task RunStartup<T>(CancellationToken cancellationToken, IServiceProvider serviceProvider,
        ILogger<T> logger)
    {
        try
        {
            // One scope serves the whole migration phase, so every fix below shares the same
            // scoped services resolved here.
            using var scope = serviceProvider.CreateScope();
            var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
            var cache = scope.ServiceProvider.GetRequiredService<ICache>();
            var cacheManager = scope.ServiceProvider.GetRequiredService<ICacheManager>();
            var scheduleRepository = scope.ServiceProvider.GetRequiredService<IScheduleRepository>();
            var applicationUserRepository = scope.ServiceProvider.GetRequiredService<IApplicationUserRepository>();
            var hrRepository = scope.ServiceProvider.GetRequiredService<IHrComponentRepository>();
            var calendarDayService = scope.ServiceProvider.GetRequiredService<ICalendarDayService>();
            var jobManager = scope.ServiceProvider.GetRequiredService<IJobManager>();
            var apiSettings = scope.ServiceProvider.GetRequiredService<IOptions<LorvomexApiSettings>>().Value;
            var erpSystemSettings = scope.ServiceProvider.GetRequiredService<IOptions<ErpSystemSettings>>().Value;

            // With the EF Core in-memory provider the method returns before any migration, seeding
            // or cache loading.
            if (context.Database.ProviderName == "Microsoft.EntityFrameworkCore.InMemory") return;

            logger.LogInformation("Apply the migrations.");
            // The migrations are written for SQL Server; on PostgreSQL the schema comes from the model.
            if (context.Database.ProviderName == "Npgsql.EntityFrameworkCore.PostgreSQL")
                await Persistence.PostgreSql.EnsureCreatedAsync(context.Database, cancellationToken);
            else
                await context.Database.MigrateAsync(cancellationToken);

            // SingleOrDefaultAsync expects at most one MigrationHelper row; a second row makes it
            // throw and aborts startup through the catch below.
            var migrationHelper = await context.MigrationHelper.SingleOrDefaultAsync(cancellationToken);
            // A missing row means the flags have never been stored. A new row is created with the
            // listed fixes switched on; flags not listed keep whatever value the MigrationHelper
            // type gives them.
            if (migrationHelper == null)
            {
                migrationHelper = new MigrationHelper
                {
                    TrimUsernames = true,
                    ApplicationFixErpStatus = true,
                    FillOvertimeUserGroups = true,
                    FixUserApplicationDates = true,
                    FixUserApplicationDuplicates = true,
                    FixUserApplicationGroups = true,
                    MigrateCalendarExportPermission = true,
                    FixHrPositionElementId = true,
                    FixUserApplicationTimeTotalHours = true,
                    RenameSagePermissions = true,
                    FixUserApplicationErrorTimeDate = true,
                    MigrateDinnerConfiguration = true,
                    MigrateContactGroupOrderIndex = true,
                    MigrateWorkTimeScheduleConfiguration = true,
                    SeedCalendarDays = true,
                    MigrateDelegationDiet = true,
                    TruncateWorkTimeSeconds = true,
                    MigrateApplicationHrItems = true,
                    MigrateApplicationHrItemsV2 = true,
                    MigrateCompanyCalendarPerm = true,
                };
                await context.MigrationHelper.AddAsync(migrationHelper, cancellationToken);
                await context.SaveChangesAsync(cancellationToken);
            }

            await context.SaveChangesAsync(cancellationToken);

            // Each block below follows the same rule: run the fix, clear its flag, then save. A
            // failure part way through leaves the remaining flags set, so those fixes run again on
            // the next start, while the ones already cleared do not repeat.
            if (migrationHelper.MigrateReports)
            {
                await MigrateReports(context);
                migrationHelper.MigrateReports = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateReports2)
            {
                await MigrateReports2(context);
                migrationHelper.MigrateReports2 = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateReports3)
            {
                await MigrateReports3(context);
                migrationHelper.MigrateReports3 = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateDelegationAdvancePayments)
            {
                await MigrateDelegationAdvancePayments(context);
                migrationHelper.MigrateDelegationAdvancePayments = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateDelegationDietCurrencySource)
            {
                await MigrateDelegationDietCurrencySource(context);
                migrationHelper.MigrateDelegationDietCurrencySource = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateDelegationKmAmount)
            {
                await MigrateDelegationKmAmount(context);
                migrationHelper.MigrateDelegationKmAmount = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateApplicationHrItemsV2)
            {
                await MigrateApplicationHrItemsV2(context);
                migrationHelper.MigrateApplicationHrItemsV2 = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateCompanyCalendarPerm)
            {
                await MigrateCompanyCalendarPerm(context);
                migrationHelper.MigrateCompanyCalendarPerm = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.TruncateWorkTimeSeconds)
            {
                await TruncateWorkTimeSeconds(context);
                migrationHelper.TruncateWorkTimeSeconds = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            // This block must stay after MigrateDelegationKmAmount above only if that fix is meant
            // to see the diet rows this one creates. As written, KmAmount runs first and reads
            // DelegationDiets before MigrateDelegationDiet adds to them.
            if (migrationHelper.MigrateDelegationDiet)
            {
                await MigrateDelegationDiet(context);
                migrationHelper.MigrateDelegationDiet = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            // The flag is copied before it is cleared at 195, because the job queuing near the end
            // of the method still needs to know whether seeding was requested on this start.
            var seedCalendarDays = migrationHelper.SeedCalendarDays;
            if (migrationHelper.SeedCalendarDays)
            {
                await SeedCalendarDays(context, calendarDayService, scheduleRepository, logger);
                migrationHelper.SeedCalendarDays = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateWorkTimeScheduleConfiguration)
            {
                await MigrateWorkTimeScheduleConfiguration(context, hrRepository);
                migrationHelper.MigrateWorkTimeScheduleConfiguration = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateContactGroupOrderIndex)
            {
                await MigrateContactGroupOrderIndex(context);
                migrationHelper.MigrateContactGroupOrderIndex = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateDinnerConfiguration)
            {
                await MigrateDinnerConfiguration(context);
                migrationHelper.MigrateDinnerConfiguration = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateCalendarExportPermission)
            {
                await MigrateCalendarExportPermission(context);
                migrationHelper.MigrateCalendarExportPermission = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            // The call passes the scope rather than the context, so FixErpStatusApplication
            // resolves its own IAppDbContext from the same scope.
            if (migrationHelper.ApplicationFixErpStatus)
            {
                await FixErpStatusApplication(cancellationToken, scope);
                migrationHelper.ApplicationFixErpStatus = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.FixHrPositionElementId)
            {
                await FixHrPositionElementId(context);
                migrationHelper.FixHrPositionElementId = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.RenameSagePermissions)
            {
                await RenameSagePermissions(context, erpSystemSettings);
                migrationHelper.RenameSagePermissions = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.TrimUsernames)
            {
                await FixUserNameTrim(context);
                migrationHelper.TrimUsernames = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.FixUserApplicationGroups)
            {
                await FixUserApplicationGroups(context);
                migrationHelper.FixUserApplicationGroups = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateDelegationFormatNumber)
            {
                await MigrateDelegationMonths(context);
                migrationHelper.MigrateDelegationFormatNumber = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateMailKit)
            {
                await MigrateMailKit(context);
                migrationHelper.MigrateMailKit = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateFileManagerPath)
            {
                await MigrateFileManagerPath(context);
                migrationHelper.MigrateFileManagerPath = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.RepairElnefenWorkTimeScheduleValues)
            {
                await RepairElnefenWorkTimeScheduleValues(context);
                migrationHelper.RepairElnefenWorkTimeScheduleValues = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigratePathToErpApiFromAppSettings)
            {
                await MigratePathToErpApiFromAppSettings(context, apiSettings);
                migrationHelper.MigratePathToErpApiFromAppSettings = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateRemoveOldOvertimeExportPermission)
            {
                await MigrateOldOvertimeExportPermission(context);
                migrationHelper.MigrateRemoveOldOvertimeExportPermission = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateCanReportAccessEditBug)
            {
                await MigrateCanReportAccessEditBug(context);
                migrationHelper.MigrateCanReportAccessEditBug = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.MigrateR2ElementsStartDateError)
            {
                await MigrateR2ElementsStartDateError(context);
                migrationHelper.MigrateR2ElementsStartDateError = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            // totalWatch is reported in the final "Done" log line, but it starts here, so it
            // covers only the deputy cleanup, the cache loads and the later fixes, not the
            // migrations above.
            var totalWatch = new Stopwatch();
            totalWatch.Start();

            var watch = new Stopwatch();
            watch.Start();

            // Selects deputy records tied to an application whose status is Zaakceptowany or
            // Anulowany. They are deleted in one SaveChanges, and only when at least one exists.
            var delegationToRemove = await context.ApplicationUserDeputy.Where(c => c.ApplicationId != null &&
                                                                                    (c.Application.Status == ApplicationStatus.Zaakceptowany || c.Application.Status == ApplicationStatus.Anulowany)).ToListAsync(cancellationToken);
            if (delegationToRemove.Count > 0)
            {
                context.RemoveRange(delegationToRemove);
                await context.SaveChangesAsync(cancellationToken);
            }

            // The first cache load also seeds identity roles and starts the background jobs
            // (loadJobs and loadRoles are true). Every fix after this line can rely on a populated
            // cache; FillOvertimeUserGroups reads users from it.
            await LoadCache(cacheManager, cancellationToken, serviceProvider, logger, true, true);
            // Set by the fixes that change user applications or their columns, so the cache is
            // loaded again after them and reflects the new data.
            var cacheToReload = false;
            if (migrationHelper.MigrateUserApplicationBalanceWorkNorm)
            {
                await MigrateUserApplicationBalanceWorkNorm(context, applicationUserRepository);
                migrationHelper.MigrateUserApplicationBalanceWorkNorm = false;
                await context.SaveChangesAsync(cancellationToken);
            }
            // Marks the cache for reload because the raw SQL update bypasses the change tracker
            // and any cached copies of those rows.
            if (migrationHelper.MigrateFixResourceOperationsUserApplicationColumn)
            {
                await MigrateFixResourceOperationsUserApplicationColumn(context);
                migrationHelper.MigrateFixResourceOperationsUserApplicationColumn = false;
                await context.SaveChangesAsync(cancellationToken);
                cacheToReload = true;
            }

            if (migrationHelper.MigrateBalanceWidgetWorkerPermission)
            {
                await MigrateBalanceWidgetWorkerPermission(context);
                migrationHelper.MigrateBalanceWidgetWorkerPermission = false;
                await context.SaveChangesAsync(cancellationToken);
            }

            if (migrationHelper.FillOvertimeUserGroups)
            {
                await FillOvertimeUserGroups(context, cache);
                migrationHelper.FillOvertimeUserGroups = false;
                await context.SaveChangesAsync(cancellationToken);
                cacheToReload = true;
            }

            if (migrationHelper.FixUserApplicationDates)
            {
                await FixUserApplicationDates(context);
                migrationHelper.FixUserApplicationDates = false;
                await context.SaveChangesAsync(cancellationToken);
                cacheToReload = true;
            }

            if (migrationHelper.FixUserApplicationDuplicates)
            {
                await FixUserApplicationDuplicates(context);
                migrationHelper.FixUserApplicationDuplicates = false;
                await context.SaveChangesAsync(cancellationToken);
                cacheToReload = true;
            }

            if (migrationHelper.FixUserApplicationTimeTotalHours)
            {
                await FixUserApplicationTimeTotalHours(context);
                migrationHelper.FixUserApplicationTimeTotalHours = false;
                await context.SaveChangesAsync(cancellationToken);
                cacheToReload = true;
            }

            if (migrationHelper.FixUserApplicationErrorTimeDate)
            {
                await FixUserApplicationErrorTimeDate(context);
                migrationHelper.FixUserApplicationErrorTimeDate = false;
                await context.SaveChangesAsync(cancellationToken);
                cacheToReload = true;
            }

            if (cacheToReload)
            {
                // The second load leaves loadJobs and loadRoles at false, so jobs and role seeding
                // are not started a second time.
                await LoadCache(cacheManager, cancellationToken, serviceProvider, logger);
            }

            logger.LogInformation($"Done - {((UnixTimestamp)totalWatch.ElapsedMilliseconds).MillisecondsToTime()}");
            
            // Broker registration happens only after every migration and cache load has finished
            // without an exception.
            var brokerClientService = scope.ServiceProvider.GetRequiredService<IBrokerClientService>();
            await brokerClientService.RegisterAsync(cancellationToken);

            // Each loop steps a cursor one month at a time with AddMonths(1) and enqueues a seed
            // job for the span from the cursor to GetLastDayOfMonth. If the year helpers return
            // the first and last day of a year, the first loop covers the current and next year
            // (24 jobs) and the second covers the previous five years (60 jobs).
            if (seedCalendarDays)
            {
                var now = DateTime.Today.GetFirstDayOfYear();
                var endYear = DateTime.Today.AddYears(1).GetLastDayOfYear();
                while (now < endYear)
                {
                    var lastDay = now.GetLastDayOfMonth();
                    jobManager.EnqueueSeedSchedules(now, lastDay);

                    now = now.AddMonths(1);
                }

                // The second window ends at this year's first day, which the first loop starts
                // from, so the two windows meet without overlapping.
                now = DateTime.Today.AddYears(-5).GetFirstDayOfYear();
                endYear = DateTime.Today.GetFirstDayOfYear();
                while (now < endYear)
                {
                    var lastDay = now.GetLastDayOfMonth();
                    jobManager.EnqueueSeedSchedules(now, lastDay);

                    now = now.AddMonths(1);
                }
            }
        }
        catch (Exception e)
        {
            // The whole exception, including its stack trace, is logged as text. It is then
            // rethrown, so ExecuteAsync stops before marking the task complete.
            logger.LogError($"{e}");
            throw;
        }
    }

    /// <summary>
    /// Writes a CSV file named workmodels.csv to the current user's desktop folder. Users and work
    /// times are loaded fully into dictionaries, while calendar days are streamed. For each
    /// calendar day, every work time of that user on the same date becomes one row, combined with
    /// the day's schedule fields and the user's first group id. Users with no work times are
    /// skipped.
    /// </summary>
    private static async Task MakeCsvWorkModelAsync(IAppDbContext context)
    {
        var desktopDir = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        var filePath = Path.Combine(desktopDir, "workmodels.csv");

        var users = await context.Users.AsNoTracking().Include(x => x.Groups).ToDictionaryAsync(x => x.Id, x => x);
        var workTimes = (await context.WorkTimes.AsNoTracking().Select(x =>
            new MinimumWorkTime(x.UserId, x.StartDate, x.EndDate, x.Day)).ToListAsync()).GroupBy(x => x.UserId)
            .ToDictionary(x => x.Key, x => x.ToList());
        // AsAsyncEnumerable streams the calendar days instead of buffering them, while the smaller
        // user and work-time sets stay in memory for the lookups inside the loop.
        var schedules = context.CalendarDays.AsNoTracking().Select(x => new MinimumSchedule()
        {
            Id = x.UserId,
            Date = DateOnly.FromDateTime(x.Day),
            ScheduleEnd = x.ScheduleEnd.HasValue ? TimeOnly.FromDateTime(x.ScheduleEnd.Value) : null,
            ScheduleStart = x.ScheduleStart.HasValue ? TimeOnly.FromDateTime(x.ScheduleStart.Value) : null,
            ScheduleFreeDay = x.ScheduleIsDayOff,
            ScheduleHoliday = x.ScheduleIsHoliday
        }).AsAsyncEnumerable();

        await using var writer = new StreamWriter(filePath);
        await using var csv = new CsvHelper.CsvWriter(writer, System.Globalization.CultureInfo.InvariantCulture, false);

        csv.WriteHeader<CsvWorkModel>();
        await csv.NextRecordAsync();
        await foreach (var schedule in schedules)
        {
            try
            {
                users.TryGetValue(schedule.Id, out var user);
                var group = user.GetGroupIds().FirstOrDefault();
                if(!workTimes.TryGetValue(schedule.Id, out var userWorkTimes)) continue;
                // Work times are matched to the schedule by calendar date only, so a shift that
                // starts on the day appears under that day even if it ends on the next.
                var worktimesToSave = userWorkTimes.Where(x => DateOnly.FromDateTime(x.Date) == schedule.Date);
                foreach (var workTime in worktimesToSave)
                {
                    csv.WriteRecord(new CsvWorkModel()
                    {
                        Id = schedule.Id,
                        Date = schedule.Date,
                        Group = group,
                        ScheduleEnd = schedule.ScheduleEnd,
                        ScheduleStart = schedule.ScheduleStart,
                        ScheduleFreeDay = schedule.ScheduleFreeDay,
                        ScheduleHoliday = schedule.ScheduleHoliday,
                        WorkStart = workTime.Start.HasValue ? TimeOnly.FromDateTime(workTime.Start.Value) : null,
                        WorkEnd = workTime.End.HasValue ? TimeOnly.FromDateTime(workTime.End.Value) : null,
                    });
                    await csv.NextRecordAsync();
                }
            }
            catch
            {
            }
        }
    }
    
    /// <summary>
    /// Seeds identity data through IdentitySeed, which is given the root provider. The save then
    /// runs on this method's own scoped context.
    /// </summary>
    private static async Task LoadRoles<T>(IServiceProvider serviceProvider, ILogger<T> logger)
    {
        using var scope = serviceProvider.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();

        var watch = new Stopwatch();
        watch.Start();

        await IdentitySeed.SeedIdentity(serviceProvider);
        await context.SaveChangesAsync();

        logger.LogInformation(
            $"App roles loaded ({((UnixTimestamp)watch.ElapsedMilliseconds).MillisecondsToTime()})");
    }

    /// <summary>
    /// Starts the recurring background jobs. Only RunAllConfigurableJobs is awaited; the other Run*
    /// calls are made one after another without awaiting. The logged time therefore mainly reflects
    /// the configurable jobs.
    /// </summary>
    private static async Task RunJobs<T>(IServiceProvider serviceProvider, ILogger<T> logger)
    {
        using var scope = serviceProvider.CreateScope();
        var jobManager = scope.ServiceProvider.GetRequiredService<IJobManager>();

        var watch = new Stopwatch();
        watch.Start();

        await jobManager.RunAllConfigurableJobs();
        jobManager.RunValidateEarlyExitTasks();
        jobManager.RunCreateWorkTimeValidationApplicationsTasks();
        jobManager.RunBrokerDeliveryMessageJob();
        jobManager.RunCheckAndUpdateAllLicences();
        jobManager.RunUpdateOvertimeExportHrValues();
        jobManager.RunApplicationAutoAcceptTask();
        jobManager.RunValidateAbsenceTasks();
        jobManager.RunCloseBusinessEntrancesTask();
        jobManager.RunSendRemovedRcpToForeignErp();
        jobManager.RunUpdateNewsStatuses();
        jobManager.RunUpdateInstallmentsStatus();
        jobManager.RunMessagingExchangePollingJob();
        logger.LogInformation($"Jobs runned ({((UnixTimestamp)watch.ElapsedMilliseconds).MillisecondsToTime()})");
    }

    /// <summary>
    /// Fills the delegation cache service using a context from this method's own scope, separate
    /// from the migration scope in RunStartup.
    /// </summary>
    private static async Task LoadDelegations<T>(IServiceProvider serviceProvider, ILogger<T> logger)
    {
        using var scope = serviceProvider.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
        var delegationCacheService = scope.ServiceProvider.GetRequiredService<IDelegationCacheService>();

        var watch = new Stopwatch();
        watch.Start();

        await delegationCacheService.LoadDelegations(context);
        logger.LogInformation(
            $"Delegation cache loaded ({((UnixTimestamp)watch.ElapsedMilliseconds).MillisecondsToTime()})");
    }

    /// <summary>
    /// Populates the log cache through the repository wrapper resolved in a fresh scope.
    /// </summary>
    private static async Task LoadLogs<T>(CancellationToken cancellationToken, IServiceProvider serviceProvider, ILogger<T> logger)
    {
        using var scope = serviceProvider.CreateScope();
        var repositoryWrapper = scope.ServiceProvider.GetRequiredService<IRepositoryWrapper>();

        var watch = new Stopwatch();
        watch.Start();

        await repositoryWrapper.Log.PopulateCache(cancellationToken);
        logger.LogInformation(
            $"Log cache loaded ({((UnixTimestamp)watch.ElapsedMilliseconds).MillisecondsToTime()})");
    }

    /// <summary>
    /// The stopwatch is stopped before SetUsers, so the logged time covers only fetching the users
    /// from the repository, not storing them in the cache.
    /// </summary>
    private static async Task LoadUsers<T>(CancellationToken cancellationToken, IServiceProvider serviceProvider, ILogger<T> logger)
    {
        using var scope = serviceProvider.CreateScope();
        var cache = scope.ServiceProvider.GetRequiredService<ICache>();
        var repository = scope.ServiceProvider.GetRequiredService<IApplicationUserRepository>();
        
        var watch = new Stopwatch();
        watch.Start();

        var users = await repository.GetAllAsync(token: cancellationToken);

        watch.Stop();
        logger.LogInformation(
            $"User cache loaded ({((UnixTimestamp)watch.ElapsedMilliseconds).MillisecondsToTime()})");

        cache.SetUsers(users);
    }

    /// <summary>
    /// Runs the cache manager's own load tasks together with the user, log and delegation loaders,
    /// and optionally role seeding and job start-up, all through Task.WhenAll. Each helper creates
    /// its own scope and context, so no DbContext instance is shared between the concurrent tasks.
    /// The list returned by LoadAllTasks must allow Add. If any task fails, WhenAll throws after
    /// all of them finish.
    /// </summary>
    private static async Task LoadCache<T>(ICacheManager cacheManager, CancellationToken cancellationToken,
        IServiceProvider serviceProvider, ILogger<T> logger, bool loadJobs = false, bool loadRoles = false)
    {
        var tasks = cacheManager.LoadAllTasks();
        tasks.Add(LoadUsers(cancellationToken, serviceProvider, logger));
        tasks.Add(LoadLogs(cancellationToken, serviceProvider, logger));
        tasks.Add(LoadDelegations(serviceProvider, logger));

        if (loadRoles)
        {
            tasks.Add(LoadRoles(serviceProvider, logger));
        }

        if (loadJobs)
        {
            tasks.Add(RunJobs(serviceProvider, logger));
        }

        await Task.WhenAll(tasks);
    }

    /// <summary>
    /// For each company, updates schedules for every user whose membership there is not disabled.
    /// It covers only the current month, the span from GetFirstDayOfMonth to GetLastDayOfMonth of
    /// today. The wider past and future range is left to the jobs queued at the end of RunStartup.
    /// </summary>
    private static async Task SeedCalendarDays<T>(IAppDbContext context, ICalendarDayService calendarDayService,
        IScheduleRepository scheduleRepository, ILogger<T> logger)
    {
        var watch = new Stopwatch();
        watch.Start();
        logger.LogInformation("CalendarDays seed - start");
        var companies = await context.Companies.Select(c => c.Id).ToListAsync();
        foreach (var company in companies)
        {
            var firstday = DateTime.Today.GetFirstDayOfMonth();
            var users = await context.ApplicationUserCompany.Where(c => c.CompanyId == company && !c.Disabled).Select(c => new
            {
                c.ApplicationUser.DisplayName,
                c.ApplicationUser.Id
            }).ToListAsync();
            var lastDay = DateTime.Today.GetLastDayOfMonth();
            foreach (var user in users)
            {
                await calendarDayService.UpdateSchedules(scheduleRepository, firstday, lastDay, user.Id,
                    user.DisplayName, company, false);
            }
        }

        logger.LogInformation($"CalendarDays seed: ({((UnixTimestamp)watch.ElapsedMilliseconds).MillisecondsToTime()})");
        watch.Stop();
    }
    /// <summary>
    /// For each company, loads the schedule configuration elements with their element and roles,
    /// and asks the HR repository to add a default employee role with the
    /// WorkTimeScheduleConfiguration source. All changes are saved once at the end.
    /// </summary>
    private static async Task MigrateWorkTimeScheduleConfiguration(IAppDbContext context, IHrComponentRepository hr)
    {
        var companies = await context.Companies.Select(c => c.Id).ToListAsync();
        foreach (var companyId in companies)
        {
            var schedulesConfiguration = await context.WorkTimeScheduleConfigurationElements
                .Include(c => c.Element)
                .ThenInclude(c => c.Roles)
                .Where(c => c.Element.CompanyId == companyId).ToListAsync();
            foreach (var schedule in schedulesConfiguration)
            {
                await hr.AddDefaultEmployeeRole(schedule.Element, ApplicationRoleHrComponentModelSource.WorkTimeScheduleConfiguration);
            }
        }
        await context.SaveChangesAsync();
    }
    /// <summary>
    /// For each company, the contact groups and then each group's contacts are passed to OrderList
    /// together with their own ids in the order the rows were loaded. Whatever order index
    /// OrderList assigns therefore follows that load order. The synchronous ToList runs inside this
    /// async method.
    /// </summary>
    private static async Task MigrateContactGroupOrderIndex(IAppDbContext context)
    {
        var companies = await context.Companies.Select(c => c.Id).ToListAsync();
        foreach (var companyId in companies)
        {
            var groups = context.HrComponentContactGroups.Include(c => c.HrComponentContacts).Where(c => c.CompanyId == companyId).ToList();

            List<int> orderIds = groups.Select(c => c.Id).ToList();
            groups.OrderList(orderIds);

            foreach (var hrComponentContactGroup in groups)
            {
                var contacts = hrComponentContactGroup.HrComponentContacts;
                List<int> hrIds = contacts.Select(c => c.Id).ToList();
                contacts.OrderList(hrIds);
            }
        }
        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Copies the dinner settings held on each company into a DinnerConfiguration row, creating the
    /// row when the company has none. Companies with a blank DinnerQuery are skipped, so no row is
    /// made for them. The card length and import type are fixed values set for every migrated
    /// company.
    /// </summary>
    private static async Task MigrateDinnerConfiguration(IAppDbContext context)
    {
        var companies = await context.Companies.ToListAsync();
        foreach (var company in companies)
        {
            if (string.IsNullOrWhiteSpace(company.DinnerQuery)) continue;
            var config = await context.DinnerConfigurations.FirstOrDefaultAsync(c => c.CompanyId == company.Id);
            if (config == null)
            {
                config = new DinnerConfiguration()
                {
                    CompanyId = company.Id
                };
                await context.DinnerConfigurations.AddAsync(config);
            }

            config.Query = company.DinnerQuery;
            config.ConnectionString = company.DinnerConnectionString;
            config.ImportType = DinnerImportType.Default;
            config.RcpCardLength = 5;
            config.SubsidyElementId = company.DinnerElementId;
            config.SubsidyParentId = company.DinnerParentElementId;
        }
        await context.SaveChangesAsync();
    }
    /// <summary>
    /// Needs the user cache, which is why RunStartup calls it only after the first LoadCache. Each
    /// summary's GroupId becomes the department id of its user for the summary's company. Nothing
    /// is saved here; the caller's SaveChangesAsync persists the change.
    /// </summary>
    private static async Task FillOvertimeUserGroups(IAppDbContext context, ICache userCache)
    {
        var overtimes = await context.OvertimeSummaries.ToListAsync();
        foreach (var overtimeSummary in overtimes)
        {
            var groupId = userCache.Find(overtimeSummary.UserId).GetDepartmentId(overtimeSummary.CompanyId);
            overtimeSummary.GroupId = groupId;
        }
    }

    /// <summary>
    /// Handles applications whose end time is not after the start, treating them as running past
    /// midnight. For example, a start of 22:00 and an end of 06:00 on the same date becomes an end
    /// of 06:00 on the next day. TimeTotalHours is then recomputed from GetWorkTime, giving 8
    /// hours, or 0 when GetWorkTime returns null.
    /// </summary>
    private static async Task FixUserApplicationDates(IAppDbContext context)
    {
        var overtimes = await context.UserApplications
            .Where(c => c.StartTime.HasValue && c.EndTime.HasValue && c.StartTime >= c.EndTime).ToListAsync();
        foreach (var userApplication in overtimes)
        {
            userApplication.EndTime = userApplication.EndTime!.Value.AddDays(1);
            userApplication.TimeTotalHours = userApplication.GetWorkTime()?.TotalHours ?? 0;
        }
        await context.SaveChangesAsync();
    }
    /// <summary>
    /// Finds start times before year 2, meaning times stored with almost no date part. The time of
    /// day is re-attached to StartDate and EndDate; for example, 08:00 on such a placeholder date
    /// becomes StartDate plus 08:00. An end that is not after the start is pushed one day forward.
    /// Rows missing an end time are loaded but left unchanged. The caller saves.
    /// </summary>
    private static async Task FixUserApplicationErrorTimeDate(IAppDbContext context)
    {
        var errorDate = new DateTime(2, 1, 1);
        var overtimes = await context.UserApplications
            .Where(c => c.StartTime.HasValue && c.StartTime < errorDate).ToListAsync();
        foreach (var userApp in overtimes)
        {
            if (userApp.StartTime.HasValue && userApp.EndTime.HasValue)
            {
                userApp.StartTime = userApp.StartDate.Add(userApp.StartTime.Value.TimeOfDay);
                userApp.EndTime = userApp.EndDate.Add(userApp.EndTime.Value.TimeOfDay);
                if (userApp.StartTime >= userApp.EndTime)
                {
                    userApp.EndTime = userApp.EndTime.Value.AddDays(1);
                }
            }
        }
    }

    /// <summary>
    /// Repairs negative totals. When both times exist, an end that is not after the start gets one
    /// day added. Then the total is recomputed, so 23:00 to 01:00 becomes 2 hours instead of a
    /// negative value. Rows without both times keep their negative total. The caller saves.
    /// </summary>
    private static async Task FixUserApplicationTimeTotalHours(IAppDbContext context)
    {
        var overtimes = await context.UserApplications
            .Where(c => c.TimeTotalHours < 0).ToListAsync();
        foreach (var userApplication in overtimes)
        {
            if (userApplication.StartTime != null && userApplication.EndTime != null)
            {
                if (userApplication.EndTime <= userApplication.StartTime)
                {
                    userApplication.EndTime = userApplication.EndTime.Value.AddDays(1);
                }
                userApplication.TimeTotalHours = userApplication.GetWorkTime()?.TotalHours ?? 0;
            }
        }
    }

    /// <summary>
    /// Grants the company-calendar share permission to every application role whose Shortcut is
    /// "pracownik". The identity role is looked up by the upper-cased role name. When it does not
    /// exist, nothing changes. A permission is added only when the role has none with that name and
    /// none with that role id, so running the fix twice does not add duplicates.
    /// </summary>
    private static async Task MigrateCompanyCalendarPerm(IAppDbContext context)
    {
        var permToAdd = AuthRoles.FindRoleName(AuthRoles.CanCalendarCompanyCalendarShareUserSchedule).ToUpper();
        
        var roles = await context.ApplicationRoles
            .Include(role => role.ApplicationRolePermission)
                .ThenInclude(role => role.IdentityRole)
            .Where(x => x.Shortcut == "pracownik")
            .ToListAsync();

        var roleToAdd = await context.Roles.FirstOrDefaultAsync(r => r.NormalizedName == permToAdd);
        if (roleToAdd == null)
        {
            return;
        }
        
        foreach (var role in roles)
        {
            if (!role.ApplicationRolePermission.Any(x => x.IdentityRole.Name.ToUpper() == permToAdd))
            {
                if (role.ApplicationRolePermission.All(r => r.IdentityRoleId != roleToAdd.Id))
                {
                    role.ApplicationRolePermission.Add(new ApplicationRolePermission()
                    {
                        IdentityRoleId = roleToAdd.Id
                    });
                }
            }
        }

        await context.SaveChangesAsync();
    }

    /// <summary>
    /// For applications that use delegations, the diet with the latest ExpiryDate is capped at the
    /// fixed cut-off date if it reaches past it. An open-ended diet with the new amount is then
    /// appended. Two kilometre-rate tiers are appended: one with a fixed expiry and one open-ended
    /// with DateTime.MaxValue. Amounts are appended without checking for existing rows, so the
    /// migration flag is what prevents repeats.
    /// </summary>
    private static async Task MigrateDelegationKmAmount(IAppDbContext context)
    {
        var applications = await context.Applications.Include(x => x.DelegationDiets).Where(c => c.UseDelegations)
            .ToListAsync();
        foreach (var application in applications)
        {
            var delegationDiet = application.DelegationDiets.MaxBy(x => x.ExpiryDate);
            var exampleDate = new DateTime(2022, 12, 31);
            if (delegationDiet != null && delegationDiet.ExpiryDate >= exampleDate)
            {
                delegationDiet.ExpiryDate = exampleDate;
            }

            application.DelegationDiets.Add(new ApplicationDelegationDiet
                { ExpiryDate = DateTime.MaxValue, DelegationDietAmount = 45.00M });
            application.DelegationKmAmounts.Add(new ApplicationDelegationKmAmount
            {
                ExpiryDate = new DateTime(2023, 1, 16),
                DelegationKmMopedAmount = 0.1382M,
                DelegationKmMotorcycleAmount = 0.2302M,
                DelegationKmCarBiggerAmount = 0.8358M,
                DelegationKmCarSmallerAmount = 0.5214M
            });
            application.DelegationKmAmounts.Add(new ApplicationDelegationKmAmount
            {
                ExpiryDate = DateTime.MaxValue,
                DelegationKmMopedAmount = 0.42M,
                DelegationKmMotorcycleAmount = 0.69M,
                DelegationKmCarBiggerAmount = 1.15M,
                DelegationKmCarSmallerAmount = 0.89M
            });
        }
        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Copies the diet currency source and exchange-rate method from each delegation's application
    /// definition onto the delegation itself. Delegations without a user application or definition
    /// are skipped.
    /// </summary>
    private static async Task MigrateDelegationDietCurrencySource(IAppDbContext context)
    {
        var delegations = await context.Delegations.Include(x => x.UserApplication).ThenInclude(x=>x.Application).ToListAsync();
        foreach (var delegation in delegations)
        {
            if (delegation.UserApplication?.Application == null) continue;
            delegation.DelegationDietCurrencySource = delegation.UserApplication.Application.DelegationDietCurrencySource;
            delegation.DelegationExchangeRateCalculateMethod = delegation.UserApplication.Application.DelegationExchangeRateCalculateMethod;
        }
        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Turns the single legacy advance amount on each user application into an entry in the advance
    /// payment list, dated at the application's StartDate. A rejected legacy advance becomes
    /// Canceled and any other becomes Accepted. Only amounts above zero are migrated.
    /// </summary>
    private static async Task MigrateDelegationAdvancePayments(IAppDbContext context)
    {
        var applications = await context.UserApplications.Where(x => x.DelegationAdvancePayment > 0).ToListAsync();
        foreach (var application in applications)
        {
            application.DelegationAdvancePayments.Add(new UserApplicationDelegationAdvancePayment
            {
                DelegationAdvancePayment = application.DelegationAdvancePayment,
                Date = application.StartDate,
                Status = application.DelegationAdvancePaymentRejected
                    ? UserApplicationDelegationAdvancePaymentStatus.Canceled
                    :UserApplicationDelegationAdvancePaymentStatus.Accepted
            });
        }
        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Adds two predefined reports to every company except the one with Shortcut "Administracja".
    /// Nothing checks for existing reports, so running it again would add duplicates; only the flag
    /// in RunStartup prevents that. MigrateReports2 and MigrateReports3 follow the same pattern
    /// with one report each.
    /// </summary>
    private static async Task MigrateReports(IAppDbContext context)
    {
        var companies = await context.Companies.Where(x => x.Shortcut != "Administracja").Select(x => new { x.Id }).ToListAsync();
        foreach (var company in companies)
        {
            Report report1 = new()
            {
                Category = "Czas pracy",
                Name = "Lista obecności",
                Description = "Raport obecności w pracy",
                Type = ReportType.Predefined,
                Feature = ReportFeature.None,
                Origin = ReportOrigin.AttendanceList,
                CompanyId = company.Id
            };

            Report report2 = new()
            {
                Category = "Czas pracy",
                Name = "Rozliczenia czasu pracy",
                Description = "Raport rozliczenia czasu pracy",
                Type = ReportType.Predefined,
                Feature = ReportFeature.None,
                Origin = ReportOrigin.WorkTimeSchedule,
                CompanyId = company.Id
            };
            context.Reports.Add(report1);
            context.Reports.Add(report2);
        }

        await context.SaveChangesAsync();
    }
    private static async Task MigrateReports2(IAppDbContext context)
    {
        var companies = await context.Companies.Where(x=>x.Shortcut != "Administracja").Select(x => new { x.Id }).ToListAsync();
        foreach (var company in companies)
        {
            Report report = new()
            {
                Category = "Czas pracy",
                Name = "Delegacje - kilometrówka",
                Description = "Delegacje pracowników z wyszczególnieniem przejechanych kilometrów",
                Type = ReportType.Predefined,
                Feature = ReportFeature.None,
                Origin = ReportOrigin.Delegation,
                CompanyId = company.Id
            };
            context.Reports.Add(report);
        }
        await context.SaveChangesAsync();
    }

    private static async Task MigrateReports3(IAppDbContext context)
    {
        var companies = await context.Companies.Where(x => x.Shortcut != "Administracja").Select(x => new { x.Id }).ToListAsync();
        foreach (var company in companies)
        {
            Report report = new()
            {
                Category = "Czas pracy",
                Name = "Alokacja czasu pracy",
                Description = "Procentowy udział czasu pracy w miesiącu",
                Type = ReportType.Predefined,
                Feature = ReportFeature.None,
                Origin = ReportOrigin.WorkTimeAllocation,
                CompanyId = company.Id
            };
            context.Reports.Add(report);
        }
        await context.SaveChangesAsync();
    }

    /// <summary>
    /// For applications with UseHrItem, all existing HR items are deleted first. Then, when the
    /// application has an HrElementId, it is switched to settlement mode with range mode on. A
    /// single required item is rebuilt from that component, unless the component is one of the two
    /// base-salary types or no longer exists. In that case the application ends up with no items.
    /// </summary>
    private static async Task MigrateApplicationHrItemsV2(IAppDbContext context)
    {
        var applications = await context.Applications.Include(x => x.HrItems).Where(x => x.UseHrItem).ToListAsync();
        foreach (var application in applications)
        {
            if (application.HrItems.Count > 0)
            {
                context.ApplicationHrItems.RemoveRange(application.HrItems);
                application.HrItems.Clear();
            }

            if (application.HrElementId.HasValue)
            {
                application.ApplicationHrItemType = ApplicationHrItemType.Settlement;
                application.ApplicationHrItemRangeMode = true;

                var hrElement = await context.HrComponents.FirstOrDefaultAsync(x=>x.Id == application.HrElementId.Value);
                if (hrElement != null && hrElement.Type != HrComponentType.BaseSalaryUop &&
                    hrElement.Type != HrComponentType.BaseSalaryMandatoryContract)
                {
                    application.HrItems.Add(new ApplicationHrItem()
                    {
                        SetDefaultValue = application.HrItemDefaultValue,
                        SettlementModule = application.HrItemSettlementModule,
                        Description = hrElement.PrintDescription ?? hrElement.Name,
                        Required = true,
                        DisplayedName = hrElement.Name,
                        HrComponentId = hrElement.Id
                    });
                }
            }
        }

        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Only work times starting after the fixed cut-off date are touched. Each of the four
    /// timestamps passes through TruncateSeconds, and a null value stays null because of the
    /// null-conditional call.
    /// </summary>
    private static async Task TruncateWorkTimeSeconds(IAppDbContext context)
    {
        var startDate = new DateTime(2022, 1, 1);
        var times = await context.WorkTimes.Where(c => c.StartDate > startDate).ToListAsync();
        foreach (var workTime in times)
        {
            workTime.StartDate = workTime.StartDate?.TruncateSeconds();
            workTime.EndDate = workTime.EndDate?.TruncateSeconds();
            workTime.StartDateOriginal = workTime.StartDateOriginal?.TruncateSeconds();
            workTime.EndDateOriginal = workTime.EndDateOriginal?.TruncateSeconds();
        }

        await context.SaveChangesAsync();
    }
    /// <summary>
    /// Turns the single diet amount of each application that uses delegations into dated diet
    /// entries. An amount of exactly 30 becomes two entries: 30 expiring on the fixed date, then 38
    /// open-ended. Any other amount, for example 45, becomes one open-ended entry with
    /// DateTime.MaxValue.
    /// </summary>
    private static async Task MigrateDelegationDiet(IAppDbContext context)
    {
        var applications = await context.Applications.Where(c => c.UseDelegations).ToListAsync();

        foreach (var application in applications)
        {
            application.DelegationDiets.Add(new ApplicationDelegationDiet
            {
                DelegationDietAmount = application.DelegationDietAmount,
                ExpiryDate = application.DelegationDietAmount == 30 ? new DateTime(2022, 7, 27) : DateTime.MaxValue
            });

            if (application.DelegationDietAmount == 30)
            {
                application.DelegationDiets.Add(new ApplicationDelegationDiet
                {
                    DelegationDietAmount = 38,
                    ExpiryDate = DateTime.MaxValue
                });
            }
        }

        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Removes duplicate user applications that share a Guid within the same company, keeping the
    /// first row in load order. For example, three rows with one Guid in company A and one in
    /// company B leave one row in A and the row in B untouched. A Guid appears in the guids list
    /// once per row, so the same group is revisited; repeated removals of already-deleted rows are
    /// marked again in the tracker before the single save.
    /// </summary>
    private static async Task FixUserApplicationDuplicates(IAppDbContext context)
    {
        var userApplications =
            await context.UserApplications.Where(c => c.Guid != null).ToListAsync();
        var guids = userApplications.Select(c => c.Guid!.Value).ToList();
        foreach (var guid in guids)
        {
            var userApps = userApplications.Where(c => c.Guid == guid).ToList();
            var companies = userApps.Select(c => c.CompanyId).ToList();
            foreach (var company in companies)
            {
                var componentValues = userApps.Where(c => c.CompanyId == company).ToList();
                if (componentValues.Count >= 2)
                {
                    var firstId = componentValues.First().Id;
                    var idsToRemove = componentValues.Where(c => c.Id != firstId).ToList();
                    context.UserApplications.RemoveRange(idsToRemove);
                }
            }
        }

        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Sets each user application's GroupId to the owner's first group membership that is in the
    /// application category's company and is flagged Worker or WorkerErp. When there is none,
    /// GroupId becomes null. AsSplitQuery loads the two include chains as separate queries instead
    /// of one wide joined result. The caller saves.
    /// </summary>
    private static async Task FixUserApplicationGroups(IAppDbContext context)
    {
        var userApplications = await context.UserApplications
            .Include(c => c.Owner)
            .ThenInclude(c => c.Groups)
            .ThenInclude(c => c.Group)
            .Include(c => c.Application)
            .ThenInclude(c => c.Category)
            .AsSplitQuery()
            .ToListAsync();

        foreach (var userApplication in userApplications)
        {
            var companyId = userApplication.Application.Category.CompanyId;
            userApplication.GroupId = userApplication.Owner.Groups
                .Where(c => c.Group.CompanyId == companyId)
                .FirstOrDefault(gr => (gr.Worker || gr.WorkerErp))?.GroupId;
        }
    }

    /// <summary>
    /// For delegations still at month 0, the month is taken from the earliest trip start. For
    /// example, trips starting on 5 March and 20 February give 2. Delegations without trips stay at
    /// 0. The caller saves.
    /// </summary>
    private static async Task MigrateDelegationMonths(IAppDbContext context)
    {
        var delegations =
            await context.Delegations.Include(x => x.DelegationTrips).Where(x => x.DelegationMonth == 0).ToListAsync();
        foreach (var delegation in delegations)
        {
            delegation.DelegationMonth = delegation.DelegationTrips.Count > 0
                ? delegation.DelegationTrips.MinBy(x => x.DateStart)!.DateStart.Month
                : 0;
        }
    }

    /// <summary>
    /// Sets every company's mail socket option to MailKit's StartTlsWhenAvailable, which upgrades
    /// to TLS only when the server offers STARTTLS. The caller saves.
    /// </summary>
    private static async Task MigrateMailKit(IAppDbContext context)
    {
        var companies = await context.Companies.ToListAsync();
        foreach (var company in companies)
        {
            company.ServiceSocketSecureOption = SecureSocketOptions.StartTlsWhenAvailable;
        }
    }

    /// <summary>
    /// Only file-manager rows with an empty Path are considered. Rows without a FileId are passed
    /// as the root set to SetFullPath for each row that has one. UpdateRange marks the processed
    /// rows as modified, and the caller's SaveChangesAsync writes them.
    /// </summary>
    private static async Task MigrateFileManagerPath(IAppDbContext context)
    {
        var files = await context.FileManagers.Where(x => string.IsNullOrEmpty(x.Path)).ToListAsync();
        var rootFiles = files.Where(x => !x.FileId.HasValue).ToList();
        var fileToSetPathFiles = files.Where(x => x.FileId.HasValue).ToList();

        foreach (var fileManager in fileToSetPathFiles)
        {
            fileManager.SetFullPath(rootFiles);
        }

        context.FileManagers.UpdateRange(fileToSetPathFiles);
    }

    /// <summary>
    /// Works only on schedule values for one fixed day and one fixed component model id, grouped
    /// per user. Within a group ordered by Id, the list is walked from the end, so each value is
    /// compared with the original value before it, not with one already rewritten. For example,
    /// 02:00, 05:00, 08:00 becomes 02:00, 03:00, 03:00. Pairs where the later value is not greater
    /// are left as they are.
    /// </summary>
    private static async Task RepairElnefenWorkTimeScheduleValues(IAppDbContext context)
    {
        var values = (await context.WorkTimeScheduleValues.Where(x => x.WorkTimeSchedule.WorkTime.Day == new DateTime(2024, 5, 16)).Where(x => x.HrComponentModelId == 878).GroupBy(x => new { x.WorkTimeSchedule.WorkTime.Day, x.WorkTimeSchedule.WorkTime.UserId }).ToListAsync());
        foreach (var group in values)
        {
            var workTimeScheduleValues = group.OrderBy(x => x.Id).ToList();
            for (var i = workTimeScheduleValues.Count - 1; i >= 0; i--)
            {
                if (i == 0) continue;
                var currentTime = WorkTimeScheduleValue.TryGetTime(workTimeScheduleValues[i].Value);
                var previousTime = WorkTimeScheduleValue.TryGetTime(workTimeScheduleValues[i - 1].Value);
                if (currentTime <= previousTime) continue;
                workTimeScheduleValues[i].SetValue((currentTime - previousTime).ToShortTime());
            }
        }
    }
    
    /// <summary>
    /// Copies the configured API path onto every company, overwriting any value already stored
    /// there. The caller saves.
    /// </summary>
    private static async Task MigratePathToErpApiFromAppSettings(IAppDbContext context, LorvomexApiSettings apiSettings)
    {
        var companies = await context.Companies.ToArrayAsync();
        foreach (var company in companies)
        {
            company.ErpApiPath = apiSettings.Path;
        }
    }

    /// <summary>
    /// Adds the balance-widget permission to every "pracownik" application role without checking
    /// whether it is already present. SingleAsync throws when the identity role is missing or not
    /// unique, which aborts startup through RunStartup's catch. The caller saves.
    /// </summary>
    private static async Task MigrateBalanceWidgetWorkerPermission(IAppDbContext context)
    {
        var roles = await context.ApplicationRoles
            .Include(c => c.ApplicationRolePermission)
            .Where(x => x.Shortcut == "pracownik")
            .ToListAsync();
        var workerRole = await context.Roles.SingleAsync(c => c.NormalizedName == AuthRoles.FindRoleName(AuthRoles.CanApplicationBalanceWidget).ToUpper());
        foreach (var role in roles)
        {
            role.ApplicationRolePermission.Add(new ApplicationRolePermission()
            {
                IdentityRole = workerRole
            });
        }
    }

    /// <summary>
    /// The raw SQL statements in this method and the next two run immediately against the database
    /// and bypass the change tracker. The SaveChangesAsync that follows each of them in RunStartup
    /// therefore has nothing from them to write.
    /// </summary>
    private static async Task MigrateFixResourceOperationsUserApplicationColumn(IAppDbContext context)
    {
        await context.Database.ExecuteSqlRawAsync("UPDATE UserApplications SET ResourceOperations = '[]' WHERE ResourceOperations is null;");
    }

    private static async Task MigrateOldOvertimeExportPermission(IAppDbContext context)
    {
        await context.Database.ExecuteSqlRawAsync("DELETE AspNetRoles WHERE NormalizedName = 'CANSETTLEMENTSOVERTIMEERPEXPORT'");
        await context.Database.ExecuteSqlRawAsync("DELETE OrderedPermissions WHERE Name = 'SETTLEMENTS.OVERTIMES.EXPORT.FORCE'");
    }

    private static async Task MigrateCanReportAccessEditBug(IAppDbContext context)
    {
        await context.Database.ExecuteSqlRawAsync("DELETE OrderedPermissions WHERE Name = 'REPORT.ACCESS.EDIT'");
    }

    /// <summary>
    /// Runs after the first cache load. For each overtime balance, WorkNorm is set to the daily
    /// norm of the owner's work scheme in the application's company on the application's start
    /// date. A single balance whose application has no CompanyId throws and stops the whole
    /// migration. The caller saves.
    /// </summary>
    private static async Task MigrateUserApplicationBalanceWorkNorm(IAppDbContext context, IApplicationUserRepository userRepository)
    {
        var balances = context.UserApplicationOvertimeBalances.Include(x => x.UserApplication).ToArray();
        foreach (var balance in balances)
        {
            var userApplication = balance.UserApplication;
            var ownerId = userApplication.OwnerId;
            var companyId = userApplication.CompanyId;
            ArgumentNullException.ThrowIfNull(companyId);
            balance.WorkNorm = userRepository
                .GetWorkScheme(companyId, ownerId, balance.UserApplication.StartDate.ToDateOnly()).DailyNorm
                .ToTimeSpan();
        }
    }

    /// <summary>
    /// The three company fields are treated as HR element ids and replaced with the Id of the
    /// matching HR component in the same company. For example, a stored 12 with a component whose
    /// ElementId is 12 and whose Id is 340 becomes 340. A field with no match becomes null.
    /// </summary>
    private static async Task FixHrPositionElementId(IAppDbContext context)
    {
        var companies = await context.Companies.ToListAsync();
        foreach (var company in companies)
        {
            company.StanowiskoId = await FindHrComponentId(company.StanowiskoId, company.Id, context);
            company.DailyNormId = await FindHrComponentId(company.DailyNormId, company.Id, context);
            company.WorkNormId = await FindHrComponentId(company.WorkNormId, company.Id, context);
        }
        await context.SaveChangesAsync();
    }

    private static async Task<int?> FindHrComponentId(int? elementId, Guid companyId, IAppDbContext context)
    {
        if (!elementId.HasValue) return null;
        var hrComponent = await context.HrComponents
            .FirstOrDefaultAsync(c => c.ElementId == elementId && c.CompanyId == companyId);
        return hrComponent?.Id;
    }

    /// <summary>
    /// Trims the first and last names, and each company membership's user name and email, for every
    /// user. Null values stay null because of the null-conditional calls.
    /// </summary>
    private static async Task FixUserNameTrim(IAppDbContext context)
    {
        var users = await context.Users.Include(c => c.ApplicationUserCompany).ToListAsync();
        foreach (var user in users)
        {
            user.FirstName = user.FirstName?.Trim();
            user.LastName = user.LastName?.Trim();
            foreach (var userCompany in user.ApplicationUserCompany)
            {
                userCompany.UserName = userCompany.UserName?.Trim();
                userCompany.Email = userCompany.Email?.Trim();
            }
        }
        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Accepted user applications with ErpStatus Brak, whose definition has an HR event definition,
    /// are moved to OczekiwanieNaWysylke. Applications with other statuses, or without an event
    /// definition, are left unchanged.
    /// </summary>
    private static async Task FixErpStatusApplication(CancellationToken cancellationToken, IServiceScope scope)
    {
        var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
        var applications = await context.UserApplications
            .Where(application => application.Status == ApplicationStatus.Zaakceptowany &&
                                  application.ErpStatus == ErpStatus.Brak &&
                                  application.Application.HrEventDefinitionId.HasValue)
            .ToListAsync(cancellationToken);
        foreach (var application in applications)
        {
            application.ErpStatus = ErpStatus.OczekiwanieNaWysylke;
        }
        await context.SaveChangesAsync(cancellationToken);
    }
}
