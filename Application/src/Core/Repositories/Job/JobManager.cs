/*
 * Queues and runs background work for companies through Hangfire. The Enqueue and Run methods
 * either queue a one-off call or register a recurring cron job, and the public task methods named
 * in those expressions are what the Hangfire workers run later. Many task methods end early until
 * the startup task context reports completion, and several also stop when the company does not use
 * an ERP. The work itself goes to injected repositories, services and MediatR commands or events,
 * while this class decides when it runs, for which company and in what order. Stored Job rows
 * become recurring jobs through Run and RunJobsParallel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core.Email;
using Application.Core.Exceptions;
using Application.Core.Helpers;
using Application.Core.Jobs.Payroll;
using Application.Core.Models;
using Application.Core.Models.Dto;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Dinner;
using Application.Core.Repositories.Job.Attributes;
using Application.Core.Repositories.Overtimes;
using Application.Core.Service;
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Solid.Cache;
using Application.Core.Solid.NightHours;
using Application.Core.Solid.WorkTimeSchedule;
using Application.DomainExtensions;
using Application.Core.Configuration;
using Microsoft.Extensions.Options;
using Application.Core.StartupTasks;
using Application.CaApplication.Imports.Dto;
using Application.CaApplication.Overtimes.Commands.TimeShortage;
using AutoMapper.QueryableExtensions;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.HrComponents;
using Domain.Jobs;
using Domain.WorkTimes;
using Google.Apis.Auth;
using Hangfire;
using BackgroundJob = Hangfire.BackgroundJob;
using MediatR;
using lanreRex.Translate;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using AutoMapper;
using Application.Core.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Application.Core.Repositories.Job.Attributes.Filters;
using Application.CaApplication.Broker;
using Microsoft.Extensions.Logging.Abstractions;

namespace Application.Core.Repositories.Job
{
    /// <summary>
    /// Every method named in an Enqueue, Schedule or AddOrUpdate expression must stay public,
    /// because Hangfire stores the call as a type, a method and serialized arguments and invokes it
    /// later on an instance it creates when the job runs. The only state kept here is the injected
    /// collaborators and the two settings objects read in the constructor.
    /// </summary>
    public sealed class JobManager : IJobManager
    {
        /// <summary>
        /// The injected database context that most methods read and save through. The schedule
        /// seeding paths use contexts created by cvh instead.
        /// </summary>
        private IAppDbContext ctx;
        private Solid.WorkTimeSchedule.IWorkTimeScheduleRepository cty;
        private ILogger<JobManager> ctz;
        private StartupTaskContext cua;
        private IUserApplicationRepository cub;
        private IImportRepository cuc;
        private IBackgroundJobClient cud;
        private IHrComponentRepository cue;
        private IDinnerRepository cuf;
        private IRepositoryWrapper cug;
        private IPayrollJobQueueCache cuh;
        private IPayrollRepository cui;
        private IMapper cuj;
        private IOvertimeManager cuk;
        private IEmailService cul;
        private IWorkTimeRepository cum;
        private IUnitOfWork cun;
        private ICalendarRepository cuo;
        private INightHoursManager cup;
        private ICalendarDayService cuq;
        private IScheduleRepository cur;
        private Container.ICache cus;
        private IVDeskDelegationSyncService cut;
        private ISender cuu;
        private ICurrentUserService cuv;
        private ICompanyRepository cuw;
        private ISepLogger cux;
        private IConfiguration cuy;
        private IMediator cuz;
        private IHttpClientService cva;
        private IExportService cvb;
        private IErpService cvc;
        private IBrokerClientService cvd;
        private IMessagingExchangeService cve;
        private IInboxProcessor cvf;
        private ICacheManager cvg;
        /// <summary>
        /// Creates separate contexts. UpdateSchedules and both SeedSchedules overloads each create
        /// one and dispose it when they return.
        /// </summary>
        private IAppDbContextFactory cvh;
        /// <summary>
        /// A process-local memory cache that holds only the translation validation running flag.
        /// </summary>
        private IMemoryCache cvi;
        /// <summary>
        /// EnqueueSeedSchedules compares this with Database.ProviderName to decide whether seeding
        /// runs inline.
        /// </summary>
        private const string SqliteProviderName = "Microsoft.EntityFrameworkCore.Sqlite";
        /// <summary>
        /// Only Path is read from these settings, to build the RCP export endpoint for companies
        /// whose integrator is not InsERT.
        /// </summary>
        private readonly LorvomexApiSettings _options;
        /// <summary>
        /// Only Distribution is read from these settings, in RunFullSynchronization.
        /// </summary>
        private readonly Domain.ErpSystemSettings _erpSystemSettings;

        public JobManager(IAppDbContext context,
            Solid.WorkTimeSchedule.IWorkTimeScheduleRepository workTimeScheduleRepository,
            ILogger<JobManager> logger,
            StartupTaskContext startupTaskContext,
            IUserApplicationRepository userApplicationRepository,
            IImportRepository importRepository,
            IBackgroundJobClient backgroundJobClient,
            IHrComponentRepository hrComponentRepository,
            IDinnerRepository dinnerRepository,
            IRepositoryWrapper repository,
            IPayrollJobQueueCache payrollJobQueueCache,
            IPayrollRepository payrollRepository,
            IMapper mapper,
            IOvertimeManager overtimeManager,
            IEmailService emailService,
            IWorkTimeRepository workTimeRepository,
            IUnitOfWork unitOfWork,
            ICalendarRepository calendarRepository,
            INightHoursManager nightHoursManager,
            ICalendarDayService calendarDayService,
            IScheduleRepository scheduleRepository,
            Container.ICache userCache,
            IVDeskDelegationSyncService vDeskDelegationSyncService,
            ISender sender,
            ICurrentUserService currentUserService,
            ICompanyRepository companyRepository,
            ISepLogger sepLogger,
            IOptionsSnapshot<LorvomexApiSettings> options,
            IConfiguration configuration,
            IMediator mediator,
            IHttpClientService clientService,
            IExportService exportService,
            IErpService erpService,
            IBrokerClientService brokerClientService,
            IMessagingExchangeService messagingExchangeService,
            IInboxProcessor inboxProcessor,
            ICacheManager cacheManager,
            IAppDbContextFactory contextFactory,
            IOptions<Domain.ErpSystemSettings> erpSystemSettingsOptions,
            IMemoryCache memoryCache


        )
        {
            ctx = context;
            cty = workTimeScheduleRepository;
            ctz = logger;
            cua = startupTaskContext;
            cub = userApplicationRepository;
            cuc = importRepository;
            cud = backgroundJobClient;
            cue = hrComponentRepository;
            cuf = dinnerRepository;
            cug = repository;
            cuh = payrollJobQueueCache;
            cui = payrollRepository;
            cuj = mapper;
            cuk = overtimeManager;
            cul = emailService;
            cum = workTimeRepository;
            cun = unitOfWork;
            cuo = calendarRepository;
            cup = nightHoursManager;
            cuq = calendarDayService;
            cur = scheduleRepository;
            cus = userCache;
            cut = vDeskDelegationSyncService;
            cuu = sender;
            cuv = currentUserService;
            cuw = companyRepository;
            cux = sepLogger;
            cuy = configuration;
            cuz = mediator;
            cva = clientService;
            cvb = exportService;
            cvc = erpService;
            cvd = brokerClientService;
            cve = messagingExchangeService;
            cvf = inboxProcessor;
            cvg = cacheManager;
            cvh = contextFactory;
            cvi = memoryCache;
            // Both option values are read once here. A later settings change is seen only by a
            // JobManager built after it.
            _options = options.Value;
            _erpSystemSettings = erpSystemSettingsOptions.Value;
        }

        /// <summary>
        /// Queues an HR value import for the listed users. reloadType and the two true flags go
        /// unchanged to cuc.ImportHrValues. Hangfire serializes the arguments when the job is
        /// queued, so later changes to the userIds list do not reach the queued call.
        /// </summary>
        public void EnqueueUserSynchronization(string companyId, string userId, ReloadType reloadType, List<string> userIds)
        {
            BackgroundJob.Enqueue(
                () => cuc.ImportHrValues(companyId, userId, reloadType, true, userIds, true)
            );
        }

        /// <summary>
        /// The job id that Enqueue returns is discarded, so this run cannot be looked up
        /// afterwards. WizardSyncJob keeps its job id for that purpose.
        /// </summary>
        public void EnqueueFullSynchronization(Guid companyId, string userId, SynchronizationRegion region = SynchronizationRegion.All, string sourceLanguage = "pl", bool? exportSchedulesFirst = null)
        {
            // An explicit null language falls back to "pl", as the parameter default does for an
            // omitted one.
            sourceLanguage ??= "pl";

            BackgroundJob.Enqueue(
                () => RunFullSynchronization(companyId, userId, region, sourceLanguage, exportSchedulesFirst)
            );
        }

        /// <summary>
        /// There is one Hangfire hash per wizard. For example, wizard 7 uses the key wizard-sync:7
        /// with a single JobId field. GetSyncJob, WizardSyncJob and DeleteSyncJob must all build
        /// the key here.
        /// </summary>
        private static string WizardSyncJobKey(int wizardId) => $"wizard-sync:{wizardId}";

        /// <summary>
        /// Reads the state synchronously and returns it as a completed task. The result is null
        /// when the wizard has no stored job id, or when Hangfire no longer holds data for that
        /// job, for example after the job has expired from storage.
        /// </summary>
        public Task<SyncJob> GetSyncJob(int wizardId)
        {
            // A storage connection is opened for each call and disposed when the method returns.
            using var connection = JobStorage.Current.GetConnection();
            var entries = connection.GetAllEntriesFromHash(WizardSyncJobKey(wizardId));
            if (entries is null || !entries.TryGetValue("JobId", out var jobId))
            {
                return Task.FromResult<SyncJob>(null);
            }

            var jobData = connection.GetJobData(jobId);
            if (jobData is null)
            {
                return Task.FromResult<SyncJob>(null);
            }

            // Hangfire state names
            var state = jobData.State switch
            {
                "Failed" => JobStates.Faulted,
                "Succeeded" => JobStates.Succeeded,
                "Processing" => JobStates.Processing,
                "Deleted" => JobStates.Deleted,
                _ => JobStates.Enqueued
            };

            // Any state not named in the switch, such as Scheduled or Awaiting, is reported as
            // Enqueued. A delayed job therefore looks the same as one still waiting in the queue.
            return Task.FromResult(new SyncJob(jobId, state));
        }

        /// <summary>
        /// Queues a full synchronization for the wizard's company and records the job id under the
        /// wizard's hash key. An unknown wizard id returns before anything is queued or written.
        /// </summary>
        public async Task WizardSyncJob(int wizardId)
        {
            var wizard = await ctx.Wizards.FindAsync(wizardId);
            if (wizard is null)
            {
                return;
            }

            var companyId = wizard.CompanyId;
            // The current user id is read now and passed as a job argument, so the background run
            // receives the id of the user who started the wizard.
            var userId = cuv.UserId;
            // Unlike the static BackgroundJob calls, the injected client's Enqueue result is kept,
            // because that id is what gets stored below.
            var jobId = cud.Enqueue(() => RunFullSynchronization(companyId, userId, SynchronizationRegion.All, "pl", null));

            using var connection = JobStorage.Current.GetConnection();
            // SetRangeInHash overwrites the JobId field. Starting again for the same wizard
            // therefore points GetSyncJob at the newest job, and the earlier job is left as it is.
            connection.SetRangeInHash(WizardSyncJobKey(wizardId), new[] { new KeyValuePair<string, string>("JobId", jobId) });
        }

        /// <summary>
        /// Deletes the recorded job if there is one, then removes the whole hash in a write
        /// transaction, so GetSyncJob returns null for this wizard afterwards.
        /// </summary>
        public void DeleteSyncJob(int wizardId)
        {
            using var connection = JobStorage.Current.GetConnection();
            var key = WizardSyncJobKey(wizardId);
            var entries = connection.GetAllEntriesFromHash(key);
            if (entries is not null && entries.TryGetValue("JobId", out var jobId))
            {
                // Delete changes the job's state to Deleted. A job that has not started yet will
                // then not run.
                cud.Delete(jobId);
            }

            using var transaction = connection.CreateWriteTransaction();
            transaction.RemoveHash(key);
            transaction.Commit();
        }

        /// <summary>
        /// Queues UpdateSchedules, which seeds month by month across the company's configured
        /// calculation window.
        /// </summary>
        public void EnqueueScheduleUpdate(Guid companyId, bool innerChange = false)
        {
            BackgroundJob.Enqueue(
                () => UpdateSchedules(companyId));
        }

        /// <summary>
        /// Both branches call the company-specific SeedSchedules overload with the same arguments.
        /// The only difference is whether the caller waits for it.
        /// </summary>
        public async Task EnqueueSeedSchedules(DateTime startDate, DateTime endDate, Guid companyId, bool innerChange = false)
        {
            // Under SQLite the seeding runs inline instead of through Hangfire, so the caller
            // awaits its completion.
            if (ctx.Database.ProviderName == SqliteProviderName)
            {
                await SeedSchedules(startDate, endDate, companyId, innerChange);
            }
            else
            {
                // Outside SQLite, the call returns as soon as the job is queued, and seeding
                // happens later on a Hangfire worker.
                BackgroundJob.Enqueue(() => SeedSchedules(startDate, endDate, companyId, innerChange));
            }
        }

        /// <summary>
        /// args is stored with the job when it is queued. ClearPayrollValues receives the values as
        /// they were at that moment.
        /// </summary>
        public void EnqueueClearPayrollValues(Application.Controllers.ImportPayrollArgs args, Guid companyId)
        {
            BackgroundJob.Enqueue(
                () => ClearPayrollValues(args, companyId)
            );
        }

        /// <summary>
        /// Runs PostToErp, which passes true as the second argument. The scheduled
        /// RunHrDataExportTask passes false.
        /// </summary>
        public void EnqueuePostToErp(Guid companyId)
        {
            BackgroundJob.Enqueue(
                () => PostToErp(companyId)
            );
        }

        /// <summary>
        /// Seeds schedules for every company. Each company gets one call over the whole range,
        /// without the monthly split that the company overload applies.
        /// </summary>
        public void EnqueueSeedSchedules(DateTime startDate, DateTime endDate, bool innerChange = false)
        {
            BackgroundJob.Enqueue(
                () => SeedSchedules(startDate, endDate, innerChange)
            );
        }

        /// <summary>
        /// The defaults match the daily registration in RunUpdateOvertimeExportHrValues: only
        /// settled values, and a null company id.
        /// </summary>
        public void EnqueueOvertimeExport(bool onlySettled = true, Guid? companyId = null)
        {
            BackgroundJob.Enqueue(
                () => UpdateConfiguredOvertimeExportHrValues(onlySettled, companyId)
            );
        }

        /// <summary>
        /// filePath goes into the job arguments unchanged and reaches cvb.UniKdCsvExport when the
        /// job runs.
        /// </summary>
        public void EnqueueUniKdExport(Guid companyId, string filePath)
        {
            BackgroundJob.Enqueue(
                () => UniKdExport(companyId, filePath)
            );
        }

        /// <summary>
        /// The steps run in a fixed order: the pre-import schedule export, then the full HR import,
        /// then the optional schedule update. The update is queued only after the import has
        /// finished. The schedule update is a separate queued job, so it runs after this method
        /// returns.
        /// </summary>
        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunFullSynchronization(Guid companyId, string userId, SynchronizationRegion region = SynchronizationRegion.All, string sourceLanguage = "pl", bool? exportSchedulesFirst = null)
        {
            // The command result exposes Failed and FirstError. Only a failure stops the run here.
            var exportResult = await cuu.Send(new Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization.ExportSchedulesBeforeImportCommand(companyId, region, exportSchedulesFirst));

            // A failed pre-import schedule export aborts the whole synchronization, so the import
            // never runs on top of schedules that were not exported.
            if (exportResult.Failed)
            {
                ctz.LogError("Synchronization aborted for company {CompanyId} — export schedules before import failed: {Error}", companyId, exportResult.FirstError);
                return;
            }

            // The company id is passed as a string, and the import runs under the user id given by
            // the caller, not under the importer account that RunSynchronizationTask looks up.
            await cuc.FullSynchronization(companyId.ToString(), userId, region, sourceLanguage);

            // A schedule update is queued only for Lorvomex companies not using the V2 schedule
            // sync, and only on the host ERP distribution.
            var skipSeeder = await ctx.Companies.AnyAsync(x => x.Id == companyId &&
                x.UseKiPScheduleSyncV2 == false &&
                x.IntegratorType == Domain.Enums.IntegratorType.Lorvomex);
            // AnyAsync is false for an unknown company id as well, so in that case nothing further
            // is queued.
            if (skipSeeder && _erpSystemSettings.Distribution == Domain.Enums.ErpDistribution.Host)
            {
                EnqueueScheduleUpdate(companyId);
            }
        }

        /// <summary>
        /// FindAsync returns null for an unknown id, and that null is passed on unchanged. An
        /// entity already tracked by ctx is returned without a database query.
        /// </summary>
        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task PostToErp(Guid companyId)
        {
            var company = await ctx.Companies.FindAsync(companyId);
            await cue.PostToErp(company, true);
        }

        /// <summary>
        /// Seeds one calendar month per call. Example with the range 1 January to 30 April: the
        /// loop seeds January, February, March and April. minDate then becomes 1 May, which is not
        /// before 30 April, so the loop stops.
        /// </summary>
        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task UpdateSchedules(Guid companyId)
        {
            // This context serves only the settings query below. Each monthly SeedSchedules call
            // opens its own context.
            await using var scopedContext = cvh.CreateDbContext();

            // pobierz ustawienia firmy
            var mcs = await scopedContext.Companies.Where(c => c.Id == companyId).Select(c => new
            {
                CalendarCalculationPrevMonths = c.CalendarCalculationPrevMonths,
                CalendarCalculationNextMonths = c.CalendarCalculationNextMonths
            }).FirstOrDefaultAsync();

            // pobierz zakres dat
            var minDate = DateTime.Today.AddMonths(mcs.CalendarCalculationPrevMonths * -1).GetFirstDayOfMonth();
            // The range runs from the first day of the month CalendarCalculationPrevMonths back to
            // the last day of the month CalendarCalculationNextMonths ahead. Example: today in
            // March with 2 and 1 gives 1 January to 30 April.
            var maxDate = DateTime.Today.AddMonths(mcs.CalendarCalculationNextMonths).GetLastDayOfMonth();

            // zakres nie powinien być mniejszy niż min date
            if (maxDate < minDate)
                throw new ArgumentException();

            // startDate keeps the original lower bound for the closing log line, because minDate
            // moves forward inside the loop.
            var startDate = minDate;

            // wygeneruj schedule w tym zakresie
            while (minDate < maxDate)
            {
                var minDateEndDatePrevMonth = minDate.GetLastDayOfMonth();
                // Each call covers one month, so the inner loop of the company overload runs only
                // once per call.
                await SeedSchedules(minDate, minDateEndDatePrevMonth, companyId);

                minDate = minDate.AddMonths(1); // next month
            }

            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(ctz, "Schedules applied in range from {startDate} to {maxDate} for company {companyId}", startDate, maxDate, companyId);
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task SeedSchedules(DateTime startDate, DateTime endDate, bool innerChange = false)
        {
            // One scoped context serves every company in this run and is disposed when the method
            // ends. The list of company ids is read through ctx before any seeding starts.
            await using var scopedContext = cvh.CreateDbContext();
            // Company ids come from the injected context, while the schedules are written through
            // the scoped context created above.
            var companyIds = await ctx.Companies.Select(c => c.Id).ToListAsync();
            foreach (var companyId in companyIds)
            {
                // Companies are processed one after another. An exception for one company stops
                // the remaining ones.
                await cuq.UpdateSchedulesForAllUsers(cur, scopedContext, startDate, endDate, companyId, innerChange);
            }
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task SeedSchedules(DateTime startDate, DateTime endDate, Guid companyId, bool innerChange = false)
        {
            // Example: startDate 15 March and endDate 10 May give three slices, 15–31 March, 1–30
            // April and 1–31 May. Every slice ends on a month end, so the last one can reach past
            // endDate. When startDate is not before endDate, nothing runs.
            await using var scopedContext = cvh.CreateDbContext();
            // The given range is split into months. Each slice runs from startDate to the end of
            // startDate's month, so a start mid-month gives a partial first slice and later slices
            // start on the first day of their month.
            while (startDate < endDate)
            {
                var currentEndDate = startDate.GetLastDayOfMonth();
                await cuq.UpdateSchedulesForAllUsers(cur, scopedContext, startDate, currentEndDate, companyId, innerChange);
                // Resetting to the first of the month before adding one keeps later slices on day
                // 1. For example, 31 January becomes 1 February, where AddMonths alone would clamp
                // to the end of February and skip February's start.
                startDate = startDate.GetFirstDayOfMonth().AddMonths(1);
            }
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task ClearPayrollValues(Application.Controllers.ImportPayrollArgs args, Guid companyId)
        {
            // args is passed through unchanged. This method makes no startup check.
            await cui.ClearValues(companyId, args);
        }

        /// <summary>
        /// FirstAsync throws for an unknown id before anything is queued or removed. Crons are
        /// included because their TaskIds are the ids under which RunJobsParallel registered the
        /// recurring jobs.
        /// </summary>
        public async Task DeleteJob(int id)
        {
            var job = await ctx.Jobs
                .Include(c => c.Crons)
                .FirstAsync(c => c.Id == id);

            // TaskId is converted to the same string that was used as the recurring job id at
            // registration, so the removal finds those jobs.
            var idsToRemove = job.Crons.Select(cr => cr.TaskId.ToString()).ToList();

            // The recurring jobs are removed through a queued job built from ids captured before
            // the delete, so the removal does not depend on the row that is about to be deleted.
            BackgroundJob.Enqueue(() => RemoveRecurringJobIfExists(idsToRemove));

            ctx.Jobs.Remove(job);

            await ctx.SaveChangesAsync();
        }

        /// <summary>
        /// This is public because Hangfire runs it as the job queued by DeleteJob. RemoveIfExists
        /// does nothing for an id that has no recurring job, so missing or already removed ids are
        /// passed over.
        /// </summary>
        public void RemoveRecurringJobIfExists(List<string> idsToRemove)
        {
            foreach (var id in idsToRemove)
            {
                global::Hangfire.RecurringJob.RemoveIfExists(id);
            }
        }

        /// <summary>
        /// ProjectTo builds the JobDto shape into the query itself, so only the mapped columns are
        /// read and no Job entities are tracked.
        /// </summary>
        public async Task<List<JobDto>> GetJobs(Guid companyId)
        {
            return await ctx.Jobs.Where(c => c.CompanyId == companyId)
                .ProjectTo<JobDto>(cuj.ConfigurationProvider).ToListAsync();
        }

        /// <summary>
        /// Registers every stored job again. AsNoTracking is enough because the rows are only read.
        /// Crons must be included, because Run reads them for each job.
        /// </summary>
        public async Task RunAllConfigurableJobs()
        {
            var jobs = await ctx.Jobs.AsNoTracking()
                .Include(c => c.Crons)
                .ToListAsync();

            // Run only queues registration. The recurring jobs are created later by
            // RunJobsParallel inside a Hangfire job.
            jobs.ForEach(Run);
        }

        /// <summary>
        /// GenerateCrons runs before AddAsync, so the generated cron rows are saved together with
        /// the job in one SaveChangesAsync. Nothing here registers a Hangfire recurring job for the
        /// new row.
        /// </summary>
        public async Task CreateJob(Domain.Job job)
        {
            job.GenerateCrons();

            await ctx.Jobs.AddAsync(job);
            await ctx.SaveChangesAsync();
        }

        /// <summary>
        /// Each case copies the job's company id into the queued expression, and the UniKdExport
        /// case also carries the job's FilePath. TimeShortageOvertimeCollectGeneration can be run
        /// once here, although RunJobsParallel registers no schedule for it. A source with no case
        /// queues nothing.
        /// </summary>
        public void RunOnce(Domain.Job job)
        {
            // Runs the job's task once right away. The Enova import sources queue nothing.
            switch (job.Source)
            {
                case JobSource.NotificationSender:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunNotificationSenderTask(job.CompanyId));
                    break;
                case JobSource.OpenedWorkTimesEmailReminder:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunOpenedWorkTimesEmailReminderTask(job.CompanyId));
                    break;
                case JobSource.ExportWorkTimeSchedule:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunWorkTimeScheduleExportTask(job.CompanyId));
                    break;
                case JobSource.Mailing:
                    BackgroundJobClientExtensions.Enqueue(cud, () => SendMailsTask(job.CompanyId));
                    break;
                case JobSource.FullSynchronization:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunSynchronizationTask(job.CompanyId));
                    break;
                case JobSource.ExportApplication:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunApplicationExportTask(job.CompanyId));
                    break;
                case JobSource.ExportSettlementHrItems:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunSettlementHrItemsExportTask(job.CompanyId));
                    break;
                case JobSource.GenerateDefaultWorkTimes:
                    BackgroundJobClientExtensions.Enqueue(cud, () => GenerateDefaultWorkTimes(job.CompanyId));
                    break;
                case JobSource.ExportHrData:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunHrDataExportTask(job.CompanyId));
                    break;
                case JobSource.ExportDinners:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunDinnerExportTask(job.CompanyId));
                    break;
                case JobSource.ExportSchedules:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunExportScheduleTask(job.CompanyId));
                    break;
                case JobSource.ExportWorkTimeNightHours:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunExportNightHoursTask(job.CompanyId));
                    break;
                case JobSource.CalculateOvertimeHours:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunCalculateOvertimesTask(job.CompanyId));
                    break;
                case JobSource.ImportWorkTime:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunWorkTimeImport(job.CompanyId));
                    break;
                case JobSource.NoEntranceEmailReminder:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunNoEntranceWorkTimesEmailReminderTask(job.CompanyId));
                    break;
                case JobSource.SendHrComponentNotifications:
                    BackgroundJobClientExtensions.Enqueue(cud, () => SendHrComponentNotifications(job.CompanyId));
                    break;
                case JobSource.ExportRcp:
                    BackgroundJobClientExtensions.Enqueue(cud, () => ExportRcp(job.CompanyId));
                    break;
                case JobSource.RecalculateOvertimes:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RecalculateOvertimes(job.CompanyId));
                    break;
                case JobSource.UniKdExport:
                    BackgroundJobClientExtensions.Enqueue(cud, () => UniKdExport(job.CompanyId, job.FilePath));
                    break;
                case JobSource.TimeShortageOvertimeCollectGeneration:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunTimeShortageOvertimeCollectsGeneration(job.CompanyId));
                    break;
                case JobSource.VDeskImportDelegation:
                    BackgroundJobClientExtensions.Enqueue(cud, () => RunVDeskDelegationImportTask(job.CompanyId));
                    break;
                case JobSource.EnovaOvertimeImport:
                case JobSource.EnovaAbsenceImport:
                    break;
            }
        }

        /// <summary>
        /// job.Crons must already be loaded, as RunAllConfigurableJobs ensures with Include. With
        /// no cron rows, an empty list is queued and RunJobsParallel registers nothing. FilePath is
        /// copied onto every resource, because RunJobsParallel receives only the list, the source
        /// and the company id.
        /// </summary>
        public void Run(Domain.Job job)
        {
            // The cron rows are copied into plain resources before enqueueing, so the job
            // arguments serialize without the entity graph.
            var mapped = job.Crons.Select(cr => new JobCronResource
            {
                Cron = cr.Cron,
                TaskId = cr.TaskId.ToString(),
                FilePath = job.FilePath
            }).ToList();

            // Registration happens later inside a Hangfire job, so Run returns before any
            // recurring job exists.
            BackgroundJob.Enqueue(
                () => RunJobsParallel(mapped, job.Source, job.CompanyId));
        }

        /// <summary>
        /// Each cron row becomes a recurring job keyed by its TaskId in local time, so re-running
        /// updates the same ids instead of adding new ones. The Enova imports and time-shortage
        /// generation have no recurring registration here.
        /// </summary>
        public void RunJobsParallel(ICollection<JobCronResource> list, JobSource source, Guid companyId)
        {
            // Rows are registered concurrently and in no set order. Example: two cron rows with
            // task ids A and B and crons "0 6 * * *" and "0 18 * * *" register recurring jobs A
            // and B. Both run the same task for the company, at 06:00 and at 18:00 local time.
            Parallel.ForEach(list, cron =>
            {
                switch (source)
                {
                    case JobSource.NotificationSender:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunNotificationSenderTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.OpenedWorkTimesEmailReminder:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunOpenedWorkTimesEmailReminderTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.ExportWorkTimeSchedule:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunWorkTimeScheduleExportTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.Mailing:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => SendMailsTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.FullSynchronization:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunSynchronizationTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.ExportApplication:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunApplicationExportTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.ExportSettlementHrItems:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunSettlementHrItemsExportTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.GenerateDefaultWorkTimes:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => GenerateDefaultWorkTimes(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.ExportHrData:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunHrDataExportTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.ExportDinners:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunDinnerExportTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.ExportSchedules:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunExportScheduleTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.ExportWorkTimeNightHours:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunExportNightHoursTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.CalculateOvertimeHours:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunCalculateOvertimesTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.ImportWorkTime:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunWorkTimeImport(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.NoEntranceEmailReminder:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunNoEntranceWorkTimesEmailReminderTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.SendHrComponentNotifications:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => SendHrComponentNotifications(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.ExportRcp:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => ExportRcp(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.RecalculateOvertimes:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RecalculateOvertimes(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.UniKdExport:
                        // Only this case uses the per-row FilePath, which Run copied from the job.
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => UniKdExport(companyId, cron.FilePath),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.VDeskImportDelegation:
                        global::Hangfire.RecurringJob.AddOrUpdate(cron.TaskId.ToString(),() => RunVDeskDelegationImportTask(companyId),cron.Cron,new RecurringJobOptions { TimeZone = TimeZoneInfo.Local });
                        break;
                    case JobSource.EnovaOvertimeImport:
                    case JobSource.EnovaAbsenceImport:
                    case JobSource.TimeShortageOvertimeCollectGeneration:
                        break;
                }
            });
        }

        /// <summary>
        /// Returns the payroll queue id that the queued job also receives. The "503" refusal is a
        /// plain Exception whose message is the only signal; it carries no status code of its own.
        /// </summary>
        public Guid RunImportPayrollTask(Guid companyId, DateTime startDate, DateTime endDate, string currentUserId = null)
        {
            // The payroll import is refused until startup completes, and a period that overlaps an
            // already queued one is refused as well.
            if (!cua.IsComplete)
                throw new Exception("503");
        
            // GetBetweenDates narrows the company's queued payroll periods to those that match the
            // requested dates. Any match blocks the request.
            var currentQueues = cuh.GetAllPayrollQueues(companyId).GetBetweenDates(startDate, endDate).ToList();
        
            if (currentQueues.Count > 0)
                throw new Exception("Import na ten okres już został uruchomiony");
        
            // The payroll queue cache assigns the id that is passed to ImportPayrollTask and
            // returned to the caller.
            var queueId = cuh.Enqueue(new PayrollEnqueueArgs()
            {
                CompanyId = companyId,
                StartDate = startDate,
                EndDate = endDate
            });
        
            // The queue entry is created before the job is queued, so a second request for the
            // same dates is rejected while this one is pending.
            BackgroundJobClientExtensions.Enqueue(cud, () => ImportPayrollTask(companyId, startDate, endDate, queueId, currentUserId));
        
            return queueId;
        }

        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task ImportPayrollTask(Guid companyId, DateTime startDate, DateTime endDate, Guid? queueId = null, string currentUserId = null)
        {
            // Returns silently before startup completes, without calling the payroll repository.
            if (!cua.IsComplete)
                return;

            // The stopwatch only feeds the finished log line, which measures the import call.
            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            ctz.LogInformation("RunImportPayrollTask:" + companyId);

            // queueId and currentUserId pass through unchanged. Both are null when the job was
            // queued without them.
            await cui.ImportPayrollValues(companyId, startDate, endDate, queueId, currentUserId);

            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(ctz, "[RunImportPayrollTask JOB] finished - " + watch.ElapsedMilliseconds);
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunDinnerExportTask(Guid companyId)
        {
            if (!cua.IsComplete)
                return;

            // This check comes after the startup guard, so an unknown company makes the projection
            // throw only once startup is complete.
            if (!await ErpImportEnabled(companyId)) return;

            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            ctz.LogInformation("RunDinnerExportTask:" + companyId);

            await cuf.Export(companyId);

            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(ctz, "[DinnerExport JOB] finished - " + watch.ElapsedMilliseconds);
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunHrDataExportTask(Guid companyId)
        {
            if (!cua.IsComplete)
                return;

            // The company is loaded through ctx and passed to PostToErp. SaveChangesAsync below
            // then stores whatever changes ctx tracks.
            var company = await ctx.Companies.FirstAsync(c => c.Id == companyId);

            if (!company.UseErp)
                return;

            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            ctz.LogInformation("RunHrDataExportTask:" + companyId);

            // This passes false, while PostToErp on this class passes true for the same repository
            // call.
            await cue.PostToErp(company, false);
            await ctx.SaveChangesAsync();

            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(ctz, "[HrDataExport JOB] finished - " + watch.ElapsedMilliseconds);
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task SendMailsTask(Guid companyId)
        {
            if (!cua.IsComplete)
                return;

            // Mails are sent before passwords. An exception in SendMails leaves the passwords
            // unsent in this run.
            await cul.SendMails(companyId);
            await cul.SendPasswords(companyId);
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunNoEntranceWorkTimesEmailReminderTask(Guid companyId)
        {
            // This task has no startup guard. Creation is awaited first, so an exception there
            // means no reminder is sent. The sender receives ctx and the user cache directly.
            await cum.CreateNoEntranceNotifications(companyId);
            await cul.SendNotificationsNoWorkTimeReminder(companyId, ctx, cus);
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunNotificationSenderTask(Guid companyId)
        {
            // The company id is the only input. MediatR dispatches the command to its handler.
            await cuu.Send(new Application.CaApplication.Notifications.Commands.SendNotifications.SendNotificationsCommand(companyId));
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunOpenedWorkTimesEmailReminderTask(Guid companyId)
        {
            await cum.OpenedWorkTimesReminder(companyId);
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunWorkTimeScheduleExportTask(Guid companyId)
        {
            if (!cua.IsComplete)
                return;

            if (!await ErpImportEnabled(companyId)) return;

            // CompleteAsync runs only when Export reports true. A false result commits nothing
            // through the unit of work in this method.
            if (await cty.Export(companyId))
                await cun.CompleteAsync();
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunSynchronizationTask(Guid companyId)
        {
            if (!cua.IsComplete)
                return;

            if (!await ErpImportEnabled(companyId)) return;

            var watch = new Stopwatch();
            watch.Start();

            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(ctz, "RunSynchronizationTask:" + companyId);

            // The scheduled import runs as the "importer" user; FirstAsync throws when that user
            // does not exist.
            var users = await ctx.Users.FirstAsync(c => c.UserName == "importer");
            // Unlike RunFullSynchronization, no exportSchedulesFirst choice is given here, so null
            // is passed to the command.
            var result = await cuu.Send(new Application.CaApplication.PatternPeriods.Commands.ScheduleSynchronization.ExportSchedulesBeforeImportCommand(companyId, SynchronizationRegion.All, null));

            if (result.Failed)
            {
                ctz.LogError("Synchronization aborted for company {CompanyId} — export schedules before import failed: {Error}", companyId, result.FirstError);
                return;
            }

            // The source language argument is omitted, so FullSynchronization applies whatever its
            // signature supplies for it.
            await cuc.FullSynchronization(companyId.ToString(), users.Id, SynchronizationRegion.All);

            // This scheduled path always queues a schedule update after import, unlike
            // RunFullSynchronization, which does so only under certain conditions.
            EnqueueScheduleUpdate(companyId);

            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(ctz, "[Synchronization JOB] finished - " + watch.ElapsedMilliseconds);
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunWorkTimeImport(Guid companyId)
        {
            var command = new Application.CaApplication.WorkTimes.Commands.RunWorkTimeImport.RunWorkTimeImportCommand(companyId);
            // No startup or ERP check is made. The whole import is handled by the command's
            // handler.
            await cuu.Send(command);
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunCalculateOvertimesTask(Guid companyId)
        {
            // Range used to validate received applications and to (re)calculate after changes.
            var date = cum.GetRecalculateWorkTimeDaysFromConfig();
            // Received applications are validated before the calculation, both from the same
            // configured start date.
            await cuk.ValidateReceivedApplications(date.StartDate, companyId);
            await cuk.Calculate(date.StartDate, companyId);

            // This runs last, after validation and calculation from the configured start date.
            await cuk.RecalculateDaysForFutureUserApplications(companyId);
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunExportNightHoursTask(Guid companyId)
        {
            if (!cua.IsComplete)
                return;

            if (!await ErpImportEnabled(companyId)) return;

            await cup.Export(companyId);
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunExportScheduleTask(Guid companyId)
        {
            if (!cua.IsComplete)
                return;

            // The full company entity is loaded, because ExportPatterns receives the company.
            // FirstAsync throws for an unknown id.
            var company = await ctx.Companies.FirstAsync(c => c.Id == companyId);
            if (!company.UseErp)
                return;

            var exportResult = await cuo.ExportPatterns(company);
            // A failed export is only logged and the method returns normally, so Hangfire records
            // the job as succeeded.
            if (exportResult.Failed)
            {
                ctz.LogError("Schedule export failed for company {CompanyId}: {Error}", companyId, exportResult.FirstError);
            }
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task GenerateDefaultWorkTimes(Guid companyId)
        {
            if (!cua.IsComplete)
                return;

            // The company is set on the current user service before any command is sent below.
            cuv.SetCompanyId(companyId);

            // Only the generation role ids and the mode are loaded, not the company entity.
            var generationConfig = await ctx.Companies.Where(x => x.Id == companyId)
                .Select(x => new
                {
                    RoleIdsToFilter = x.RcpGenerationRoles.Select(r => r.RoleId).ToList(),
                    x.RcpGenerationMode
                })
                .FirstOrDefaultAsync();

            // All active users are included in AllEmployees mode; otherwise only users with one of
            // the configured generation roles in this company.
            var users = cus.GetUsersByCompany(companyId)
                .Where(x => !x.Disabled(companyId) &&
                (generationConfig.RcpGenerationMode == Domain.Enums.RcpGenerationMode.ForAll ||
                x.GetUserRoleIds(companyId)
                    .Intersect(generationConfig.RoleIdsToFilter).Any()));

            // Work times are generated from the first of the current month to today.
            string startDate = DateTime.Today.GetFirstDayOfMonth().ToString("yyyy-MM-dd");
            string endDate = DateTime.Today.ToString("yyyy-MM-dd");

            // The user query above is deferred and runs here. Each user gets its own command,
            // awaited one at a time, so an exception stops the remaining users. Example: run on
            // the 14th, every command covers the 1st to the 14th of that month.
            foreach (var user in users)
            {
                await cuu.Send(new Application.CaApplication.WorkTimes.Commands.GenerateWorkTimes.GenerateWorkTimesCommand
                {
                    UserId = user.Id,
                    StartDate = startDate,
                    EndDate = endDate
                });
            }
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunSettlementHrItemsExportTask(Guid companyId)
        {
            if (!cua.IsComplete)
                return;

            if (!await ErpImportEnabled(companyId)) return;

            // Export runs before removal. An exception in the export skips the removal for this
            // run.
            await cub.HrItemExport(companyId);
            await cub.HrItemRemoveFromErp(companyId);
        }

        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunApplicationExportTask(Guid companyId)
        {
            if (!cua.IsComplete)
                return;

            var company = await ctx.Companies.FirstAsync(c => c.Id == companyId);

            if (!company.UseErp)
                return;

            var watch = new Stopwatch();
            watch.Start();

            // HR item applications are exported first, then removals, then posts. Each step is
            // awaited before the next starts.
            await cub.ExportHrItemApplications(companyId);

            var updatedApplications = await cub.ExportApplicationsRemove(company);
            // Both results are tested with a property pattern, so a null list counts the same as
            // an empty one.
            var createdApplications = await cub.ExportApplicationsPost(company);

            // Hr values are reimported (changes only) only when the ERP removed or posted at least
            // one application.
            if (updatedApplications is { Count: > 0 } || createdApplications is { Count: > 0 })
            {
                // The reload covers the whole company and only its changes: no user id and no user
                // list are passed.
                await cuc.ImportHrValues(company.Id.ToString(), null, ReloadType.ChangesOnly, true, null, false);
            }
        }

        /// <summary>
        /// Cron.Hourly fires at minute 0 of every hour. With no options given, the job uses
        /// Hangfire's default time zone, UTC.
        /// </summary>
        public void RunApplicationAutoAcceptTask()
        {
            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(ctz, "[JobManager] Run RunApplicationAutoAcceptTask");
            // A fixed id means calling this again updates the same hourly job instead of adding
            // another.
            global::Hangfire.RecurringJob.AddOrUpdate(nameof(ApplicationAutoAcceptTask), () => ApplicationAutoAcceptTask(), Cron.Hourly);
        }

        /// <summary>
        /// At most one run at a time; MaximumConcurrentExecutions makes a second concurrent run
        /// wait up to its timeout instead of running in parallel.
        /// </summary>
        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task ApplicationAutoAcceptTask()
        {
            if (!cua.IsComplete)
                return;

            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(ctz, "ApplicationAutoAcceptTask");

            // Only definitions with a positive auto-accept interval take part; with none, the task
            // ends before reading the user application cache.
            var definitions = ctx.Applications
                .AsNoTracking()
                .Include(c => c.Category)
                .Include(c => c.AcceptanceRolePath)
                .Include(c => c.AdditionalAcceptanceRolePath)
                .Where(c => c.AutoAcceptInterval.HasValue && c.AutoAcceptInterval > 0)
                .ToList();

            if (definitions.Count == 0)
                return;

            var dateTimeNow = DateTime.Now;

            foreach (var definition in definitions)
            {
                // Accepted and rejected applications are dropped from the cache before matching,
                // so only pending ones of this definition are considered.
                var cache = cub.UserApplicationCache.GetCache()
                .RemoveAccepted()
                .RemoveRejected()
                .Where(c =>
                    c.ApplicationId == definition.Id
                )
                .ToList();

                foreach (var application in cache)
                {
                    // Elapsed time runs from the application's activity date to one "now" taken
                    // before the loop, so every application in this run is judged against the same
                    // instant. Example: AutoAcceptInterval 48 and an activity date 50 hours ago
                    // gives 50 ≥ 48, so it is accepted.
                    var requestDate = application.GetActivityDate();
                    var hourDifference = dateTimeNow - requestDate;

                    // A null AutoAcceptInterval cannot reach here, because the query keeps only
                    // definitions with a positive value.
                    if (hourDifference.TotalHours < definition.AutoAcceptInterval)
                        continue;

                    // The importer user and the company's role ids are read again for each overdue
                    // application. FirstAsync throws when no importer user exists.
                    var acceptance = await ctx.Users.FirstAsync(x => x.UserName == "importer");
                    // Category is included in the definitions query because its CompanyId selects
                    // the roles read here.
                    var roleIds = await ctx.ApplicationRoles.Where(c => c.CompanyId == definition.Category.CompanyId)
                        .Select(c => c.Id).ToListAsync();

                    // The application is loaded again through cub.Find. Acceptance and the e-mails
                    // work on that record, while the cache entry serves only for matching and for
                    // the deputy check.
                    var applicationFromDb = await cub.Find(application.Id, true);
                    // Applications with a deputy who has not yet accepted are skipped, even though
                    // they are overdue. The record from the database has already been loaded
                    // before this check.
                    if (!string.IsNullOrWhiteSpace(application.DeputyId) && !application.DeputyAccepted)
                        continue;

                    // Acceptance runs in the name of the "importer" user with every role of the
                    // definition's company, so the role path does not block the automatic
                    // acceptance.
                    await cub.Acceptance(applicationFromDb, definition, acceptance.Id, "Przekroczenie czasu akceptacji", roleIds, force: true);
                    // This save runs before the e-mails are chosen, so the status read below is
                    // the one that Acceptance produced.
                    await ctx.SaveChangesAsync();

                    // When acceptance ends in Rejected, the rejection e-mail type is sent; every
                    // other outcome uses the enum's default value.
                    if (applicationFromDb.Status == ApplicationStatus.Odrzucony)
                        cug.UserApplication.SendEmails(applicationFromDb, definition, "Przekroczenie czasu akceptacji",
                            application.PeriodId != null,
                            UserApplicationEmailType.Delegates);
                    else
                        cug.UserApplication.SendEmails(applicationFromDb, definition, "Przekroczenie czasu akceptacji",
                            application.PeriodId != null,
                            default(UserApplicationEmailType));

                    await ctx.SaveChangesAsync();

                    // The cache entry for this application is reloaded after saving, so
                    // RemoveAccepted/RemoveRejected exclude it on the next hourly run.
                    await cub.UserApplicationCache.LoadByCondition(c => c.Id == applicationFromDb.Id, ctx, true);
                }
            }
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void RunValidateEarlyExitTasks()
        {
            // Runs every 20 minutes, at minutes 0, 20 and 40 in UTC. The fixed id means that
            // repeated calls replace the registration instead of adding another.
            global::Hangfire.RecurringJob.AddOrUpdate(nameof(ValidateEarlyExitTask), () => ValidateEarlyExitTask(), "*/20 * * * *");
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void RunCreateWorkTimeValidationApplicationsTasks()
        {
            // Runs every 20 minutes under a fixed id, like the early exit validation.
            global::Hangfire.RecurringJob.AddOrUpdate(nameof(CreateWorkTimeValidationApplications), () => CreateWorkTimeValidationApplications(), "*/20 * * * *");
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void RunBrokerDeliveryMessageJob()
        {
            // Runs every minute under a fixed id.
            global::Hangfire.RecurringJob.AddOrUpdate(nameof(BrokerMessageDelivery), () => BrokerMessageDelivery(), "* * * * *");
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void RunSendRemovedRcpToForeignErp()
        {
            // Runs every minute under a fixed id. Each run reads the whole deleted work time table
            // again.
            global::Hangfire.RecurringJob.AddOrUpdate(nameof(SendRemovedRcp), () => SendRemovedRcp(), "* * * * *");
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void RunUpdateNewsStatuses()
        {
            // Registered to run every minute under a fixed id, with an empty cancellation token
            // written into the expression.
            global::Hangfire.RecurringJob.AddOrUpdate(nameof(UpdateNewsStatuses), () => UpdateNewsStatuses(CancellationToken.None), "* * * * *");
        }

        public Task UpdateNewsStatuses(CancellationToken cancellationToken = default)
        {
            // Sends the shared command instance through MediatR and returns its task without
            // awaiting it, so the task carries the handler's outcome back to Hangfire.
            return cuz.Send(Application.CaApplication.News.Commands.UpdateNewsStatusesCommand.Instance, cancellationToken);
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void RunUpdateInstallmentsStatus()
        {
            // Cron.Daily fires once a day at midnight in Hangfire's default UTC zone.
            global::Hangfire.RecurringJob.AddOrUpdate(nameof(UpdateInstallmentStatus), () => UpdateInstallmentStatus(CancellationToken.None), Cron.Daily);
        }
        
        public Task UpdateInstallmentStatus(CancellationToken cancellationToken = default)
        {
            return cuz.Send(Application.CaApplication.Loan.Commands.LoanUpdateInstallmentsStatusCommand.Instance, cancellationToken);
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void EnqueueHrComponentCacheRefresh(Guid companyId)
        {
            // Queues a reload of the company's contact and user cache through a MediatR command.
            BackgroundJob.Enqueue(() => HrComponentCacheRefresh(companyId));
        }

        public Task HrComponentCacheRefresh(Guid companyId)
        {
            return cuz.Send(new Application.CaApplication.Caching.Commands.ReloadCacheContactAndUsersCommand(companyId));
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void EnqueueTranslationValidation(Guid companyId)
        {
            BackgroundJob.Enqueue(() => RunTranslationValidation(companyId));
        }

        public bool IsTranslationValidationRunning(Guid companyId)
        {
            // This key format must match the one in RunTranslationValidation:
            // translation_validation_running_ followed by the company id.
            var cacheKey = $"translation_validation_running_{companyId}";
            // A missing key counts as not running. The flag is an in-memory cache value, so only
            // runs in this process are seen.
            return cvi.TryGetValue<bool>(cacheKey, out var running) && running;
        }

        public async Task RunTranslationValidation(Guid companyId)
        {
            var cacheKey = $"translation_validation_running_{companyId}";
            try
            {
                // The flag expires after 24 hours, so a process that dies mid-validation does not
                // leave it stuck on; finally clears it on both normal and failed completion.
                cvi.Set(cacheKey, true, TimeSpan.FromHours(24));
                // An exception from the command still passes through finally, which clears the
                // flag, and then propagates to Hangfire.
                await cuz.Send(new Application.CaApplication.Translations.Commands.ValidateTranslations.ValidateTranslationsCommand(companyId));
            }
            finally
            {
                cvi.Remove(cacheKey);
            }
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void RunCheckAndUpdateAllLicences()
        {
            global::Hangfire.RecurringJob.AddOrUpdate(Guid.NewGuid().ToString(), () => UpdateLicences(), "0 3 * * *");
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void RunUpdateOvertimeExportHrValues()
        {
            // Runs daily at 03:00 UTC with a fixed id, for settled values only and with a null
            // company id.
            global::Hangfire.RecurringJob.AddOrUpdate(nameof(UpdateConfiguredOvertimeExportHrValues), () => UpdateConfiguredOvertimeExportHrValues(true, null), "0 3 * * *");
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task ValidateEarlyExitTask()
        {
            if (!cua.IsComplete)
                return;

            // Uses the same startup guard as the other periodic validators. The validation itself
            // lives in cum.
            await cum.ValidateEarlyExitTask();
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task CreateWorkTimeValidationApplications()
        {
            if (!cua.IsComplete)
                return;

            await cum.CreateWorkTimeValidationApplications();
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task SendRemovedRcp()
        {
            // GetSection returns a section even when the key is absent, with a null Value, so a
            // missing setting counts as empty in the check below.
            var environment = cuy.GetSection("DeleteSynchronizedRcpPath");

            // The job stops only when startup is incomplete and the path setting is empty; when
            // the setting has a value, it runs even before startup completes.
            if (!cua.IsComplete && string.IsNullOrEmpty(environment.Value))
                return;

            var queryable = ctx.DeletedWorkTimesToExport.AsNoTracking();
            // The whole table is loaded before the first publish, so rows added while the loop
            // runs wait for the next run.
            var deletedWorkTimesToExport = await queryable.ToArrayAsync();

            foreach (var deletedWorkTimeToExport in deletedWorkTimesToExport)
            {
                // One event is published per stored deleted work time, and every run reads the
                // whole table with no tracking; nothing here removes the rows.
                await cuz.Publish(new WorkTimeRemovedExportEvent(deletedWorkTimeToExport.EmployeeId, deletedWorkTimeToExport.LastModified, deletedWorkTimeToExport.Date, true));
            }
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task UpdateConfiguredOvertimeExportHrValues(bool onlySettled = true, Guid? companyId = null)
        {
            if (!cua.IsComplete)
                return;

            // The event is published rather than sent, so every registered handler of the event
            // receives it.
            await cuz.Publish(new UpdateUserApplicationOvertimeExportHrValuesEvent(onlySettled, companyId));
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task UpdateLicences()
        {
            if (!cua.IsComplete)
                return;

            // One entry is made per license that has a company. A company with two licenses is
            // therefore updated and logged twice.
            var companies = await ctx.Licenses.Where(x => x.CompanyId.HasValue)
                .Select(x => new { x.Id, x.CompanyId }).ToListAsync();

            // The log entries are attributed to the "admin" user; when no such user exists, the
            // first company in the loop throws on applicationUser.Id.
            var applicationUser = await ctx.Users.FirstOrDefaultAsync(x => x.UserName == "admin");
            var logs = new List<Log>();
            foreach (var company in companies)
            {
                if (!company.CompanyId.HasValue)
                    continue;

                // The returned enabled flag has three states: true activates, false deactivates,
                // and null is logged with Error status and the deactivation operation type.
                var (description, enabled) = await cuw.UpdateLicenseEBok(company.CompanyId.ToString());
                logs.Add(new Log()
                {
                    ApplicationUserId = applicationUser.Id,
                    OperationType = enabled == true ? OperationType.LicenseAccountActivation : OperationType.LicenseAccountDeactivation,
                    Source = "synchronization",
                    StackTrace = nameof(License),
                    Status = enabled.HasValue ? enabled.Value ? LogStatus.True : LogStatus.False : LogStatus.Error,
                    AdditionalInformation = description,
                    CompanyId = company.CompanyId.Value,
                });
            }

            // The logs are gathered first and written in one batch, so an exception partway
            // through the loop writes none of them.
            cux.AddLogsRange(logs);
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task ExportRcp(Guid companyId)
        {
            // block task without parallels
            await cvc.SemaphoreSlim.WaitAsync();
            // WaitAsync completes before the try, so Release in finally runs only after a
            // successful wait. The semaphore belongs to cvc, so every ExportRcp run that shares
            // that cvc instance waits its turn.
            try
            {
                // Returning here still goes through finally, so the semaphore is released on every
                // exit path, including the early returns and exceptions.
                if (!cua.IsComplete)
                    return;

                // FindAsync returns null for an unknown id. That null becomes the SepException
                // below, which the catch logs and rethrows.
                var company = await ctx.Companies.FindAsync(companyId);

                if (company == null)
                    throw new SepException("Company not found");

                // The export endpoint depends on the integrator: InsERT posts to the company's own
                // ERP API path, every other type to the configured Lorvomex API path. Types other
                // than Lorvomex and InsERT still reach the switch and throw there.
                var endpoint = company.IntegratorType == IntegratorType.InsERT
                    ? $"{company.ErpApiPath}/Export/RCP"
                    : $"{_options.Path}/Export/RCP";

                // This token source is never cancelled, so cancellation here comes only from the
                // 360 passed to the HTTP client.
                var ts = new CancellationTokenSource();

                switch (company.IntegratorType)
                {
                    case IntegratorType.Lorvomex:
                        {
                            // In the Lorvomex branch, the models are posted as they are, and
                            // nothing is marked as synchronized afterwards, unlike in the InsERT
                            // branch.
                            var workTimes = cvb.GetExportRcpModels(companyId);
                            // The payload carries the company's database and ERP login details,
                            // taken from the company record.
                            var model =
                                new
                                {
                                    Server = company.Server,
                                    DatabaseName = company.InitialCatalog,
                                    User = company.User,
                                    Password = company.GetMsSqlUserPassword(),
                                    ExportGroup = "9503fa1adc6557720c4feb1e5b9fb0e8",
                                    UserERP = company.UserErp,
                                    ERPPassword = company.GetErpUserPassword(),
                                    WorkTimes = workTimes
                                };

                            // The response is not read in this branch. Only completing the call
                            // leads on to the "sent" log line.
                            await cva.PostAsync(endpoint, model, ts.Token, HttpMethod.Post, 360);

                            break;
                        }
                    case IntegratorType.InsERT:
                        {
                            // ToArray materialises the marked models once, so the length check and
                            // the payload use the same set.
                            var workTimes = cvb.GetMarkedTransportRcpModels(companyId).ToArray();

                            // An empty batch returns before any HTTP call; the finally block still
                            // releases the semaphore and the "sent" message is not logged.
                            if (workTimes.Length == 0)
                            {
                                return;
                            }

                            var model =
                                new
                                {
                                    ErpFilePath = company.ErpFilePath,
                                    UserLogin = company.UserErp,
                                    ErpPassword = company.GetErpUserPassword(),
                                    APINipNumber = company.Nip,
                                    WorkTimes = workTimes
                                };

                            // The response lists the ids of the work times the ERP accepted; only
                            // those are marked as synchronized below, so rows it did not return
                            // stay marked for transport and are offered again next run.
                            var workTimeIds = await cva.PostAsync<List<int>>(endpoint, model, ts.Token, HttpMethod.Post, 360, null, false);

                            // The returned ids are folded into intervals to build one predicate,
                            // so a long list of ids becomes a few range conditions instead of one
                            // term per id.
                            var predicate = workTimeIds.CreateIntervals(1).BuildPredicate<Domain.WorkTime, int>(w => w.Id);

                            // ExecuteUpdateAsync writes straight to the database and bypasses the
                            // change tracker, so the work time cache is reloaded with the same
                            // predicate right after to keep it in step.
                            await ctx.WorkTimes.Where(predicate).ExecuteUpdateAsync(x=>x.SetProperty(p=>p.SynchronizedWithErp,true), ts.Token);

                            await cvg.WorkTimeCache.LoadByCondition(predicate, ctx, true, ts.Token);
                            break;
                        }
                    default:
                        throw new ArgumentOutOfRangeException(nameof(company.IntegratorType), "Invalid integrator type");
                }

                ctz.LogInformation("Work times was sent");
            }
            catch (Exception e)
            {
                // The error is logged and rethrown; with zero retry attempts Hangfire deletes the
                // failed job instead of retrying it.
                ctz.LogError(e.Message);
                throw;
            }
            finally
            {
                cvc.SemaphoreSlim.Release();
            }
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RecalculateOvertimes(Guid companyId)
        {
            // A null config makes config?.StartDate null, so the method returns before
            // CalculationType is read.
            var config = await cuk.TryGetOvertimeConfig(companyId);

            // Nothing is seeded without a configured start date or when overtimes are calculated
            // on the fly.
            if (config?.StartDate == null || config.CalculationType == OvertimeCalculationType.OnTheFly)
                return;

            // Seeding starts from the configured start date, and nothing else is passed to it.
            await cuk.SeedAsync(companyId, config.StartDate.Value);
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task UniKdExport(Guid companyId, string filePath)
        {
            await cvb.UniKdCsvExport(companyId, filePath);
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunTimeShortageOvertimeCollectsGeneration(Guid companyId)
        {
            if (!cua.IsComplete)
                return;

            var today = DateTime.Today.ToDateOnly();
            var seekStart = today.AddDays(-2);
            // seekEnd lies before seekStart. Example: today = 10th gives seekStart = 8th and
            // seekEnd = 5th; the command receives (5th, 8th) as its range, so the most recent two
            // days are never searched.
            var seekEnd = seekStart.AddDays(-3);

            await cuz.Send(new GenerateTimeShortageOvertimeUserApplicationCommand(companyId, seekEnd, seekStart));
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task BrokerMessageDelivery()
        {
            if (!cua.IsComplete)
                return;

            // RunBrokerDeliveryMessageJob registers this task to run every minute.
            await cvd.SendMessagesToActiveUsersAsync();
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void RunValidateAbsenceTasks()
        {
            // Runs every 20 minutes under a fixed id, with the same startup guard in the task.
            global::Hangfire.RecurringJob.AddOrUpdate(nameof(ValidateAbsenceTask), () => ValidateAbsenceTask(), "*/20 * * * *");
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task ValidateAbsenceTask()
        {
            if (!cua.IsComplete)
                return;

            await cum.ValidateAbsenceTask();
        }

        /// <summary>
        /// The registration below fires at minute 0 of hours 0, 6, 12 and 18, in Hangfire's default
        /// UTC zone.
        /// </summary>
        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void RunCloseBusinessEntrancesTask()
        {
            // Co 6h: zamyka rozpoczęte wyjścia służbowe bez powrotu.
            global::Hangfire.RecurringJob.AddOrUpdate(nameof(CloseBusinessEntrancesTask), () => CloseBusinessEntrancesTask(), "0 */6 * * *");
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task CloseBusinessEntrancesTask()
        {
            if (!cua.IsComplete)
                return;

            await cum.CloseBusinessEntrances();
        }

        /// <summary>
        /// The dinner, work time schedule, synchronization, night hours and settlement export tasks
        /// use this as a guard after their startup check.
        /// </summary>
        private async Task<bool> ErpImportEnabled(Guid companyId)
        {
            // FirstAsync throws for an unknown company instead of returning false.
            var company = await ctx.Companies.Where(x => x.Id == companyId).Select(x => new { x.Id, x.UseErp }).FirstAsync();

            // Only Id and UseErp are selected, so the check reads no other company columns.
            return company.UseErp;
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task SendHrComponentNotifications(Guid companyId)
        {
            await cuu.Send(new Application.CaApplication.HrComponent.Commands.SendHrComponentNotificationCommand.SendHrComponentNotificationCommand(companyId));
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task RunVDeskDelegationImportTask(Guid companyId)
        {
            if (!cua.IsComplete)
                return;

            // The company is set before Sync, so the current user service already holds this
            // company while the import runs.
            cuv.SetCompanyId(companyId);

            var watch = new Stopwatch();
            watch.Start();

            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(ctz, "Start import");

            await cut.Sync(companyId);

            // The elapsed time is logged as a structured value, unlike the concatenated timings in
            // the other tasks.
            Microsoft.Extensions.Logging.LoggerExtensions.LogInformation(ctz, "Finished in {Elapsed} ms", watch.ElapsedMilliseconds);
        }

        [MaximumConcurrentExecutions(1, 0, 3)]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void RunMessagingExchangePollingJob()
        {
            // Unlike the Guid-keyed registrations, a fixed id means repeated calls update a single
            // recurring job.
            global::Hangfire.RecurringJob.AddOrUpdate(
                "messaging-exchange-scheduler",
                () => MessagingExchangeScheduleTicks(),
                "* * * * *");
        }

        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public void MessagingExchangeScheduleTicks()
        {
            // Nothing is queued before startup completes, so no exchange runs build up during
            // startup.
            if (!cua.IsComplete)
                return;

            // Cron cannot go below one minute, so each minute tick enqueues one run now and
            // schedules a second 30 seconds later, giving roughly a 30-second polling cadence.
            BackgroundJobClientExtensions.Enqueue(cud, () => MessagingExchangeTick());
            // Example: a tick at 12:00:00 queues one run for now and one for 12:00:30, and the
            // tick at 12:01:00 does the same again.
            BackgroundJobClientExtensions.Schedule(cud, () => MessagingExchangeTick(), TimeSpan.FromSeconds(30));
        }

        /// <summary>
        /// DisableMultipleQueuedItemsFilter is applied here, so the two runs per minute do not pile
        /// up in the queue behind a slow exchange.
        /// </summary>
        [DisableMultipleQueuedItemsFilter]
        [AutomaticRetry(Attempts = 0, OnAttemptsExceeded = AttemptsExceededAction.Delete)]
        public async Task MessagingExchangeTick()
        {
            if (!cua.IsComplete)
                return;

            // When no company has an enabled broker client, the exchange is skipped entirely.
            var hasAnyClient = await ctx.Companies
                .AnyAsync(x => x.BrokerClient != null && x.BrokerClient.Enabled);

            if (!hasAnyClient)
            {
                ctz.LogDebug("[Messaging] ExchangeTick skipped - machine not registered");
                return;
            }

            ctz.LogDebug("[Messaging] ExchangeTick running");

            await cve.ExchangeTickAsync();
            // The inbox is processed after the exchange, in batches of 20, so messages fetched in
            // this tick can be handled in the same run.
            await cvf.ProcessBatchAsync(20);
        }
    }
}
