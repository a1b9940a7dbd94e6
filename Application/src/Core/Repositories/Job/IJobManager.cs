/*
 * Starts and manages background work. The Run and Enqueue methods start jobs and mostly return
 * void. Stored jobs can be created, listed and deleted, and each wizard's sync job can be read,
 * run or deleted. IJobQueueManager finishes a queued job, taking the queue cache from the caller.
 */
using Application.CaApplication.Imports.Dto;
using Application.Controllers;
using Domain;

namespace Application.Core.Repositories.Job;

public interface IJobManager
{
    /// <summary>
    /// companyId is a string here, while the other members take a Guid.
    /// </summary>
    void EnqueueUserSynchronization(string companyId, string userId, ReloadType reloadType, List<string> userIds);
    void RunApplicationAutoAcceptTask();

    /// <summary>
    /// CreateJob and DeleteJob are async, while Run and RunOnce return void.
    /// </summary>
    Task CreateJob(Domain.Job job);
    void Run(Domain.Job job);
    void RunOnce(Domain.Job job);
    Task RunAllConfigurableJobs();
    void RunValidateEarlyExitTasks();
    void RunCreateWorkTimeValidationApplicationsTasks();
    void RunValidateAbsenceTasks();
    void RunCloseBusinessEntrancesTask();
    void RunSendRemovedRcpToForeignErp();
    void RunUpdateOvertimeExportHrValues();
    Task<List<JobDto>> GetJobs(Guid companyId);
    Task DeleteJob(int id);
    /// <summary>
    /// Defaults: region All, source language "pl", and exportSchedulesFirst null, a third state
    /// besides true and false.
    /// </summary>
    void EnqueueFullSynchronization(Guid companyId, string userId, SynchronizationRegion region = SynchronizationRegion.All, string sourceLanguage = "pl", bool? exportSchedulesFirst = null);
    /// <summary>
    /// The full synchronization of a wizard's company, queued once per wizard; null when none is queued.
    /// </summary>
    Task<SyncJob> GetSyncJob(int wizardId);
    Task WizardSyncJob(int wizardId);
    void DeleteSyncJob(int wizardId);

    /// <remarks>
    /// Do not return <see cref="Result"/>. hangfire needs argument to decode job.
    /// https://docs.hangfire.io/en/latest/troubleshooting/archive-of-common-questions.html
    /// </remarks>
    Guid RunImportPayrollTask(Guid companyId, DateTime startDate, DateTime endDate, string currentUserId = null);
    void EnqueuePostToErp(Guid companyId);
    /// <summary>
    /// Two overloads: a void one without a company for a date range, and an awaitable one scoped to
    /// one company.
    /// </summary>
    void EnqueueSeedSchedules(DateTime startDate, DateTime endDate, bool innerChange = false);
    void EnqueueScheduleUpdate(Guid companyId, bool innerChange = false);
    Task EnqueueSeedSchedules(DateTime startDate, DateTime endDate, Guid companyId, bool innerChange = false);
    void EnqueueClearPayrollValues(ImportPayrollArgs args, Guid companyId);
    void RunCheckAndUpdateAllLicences();
    void RunUpdateNewsStatuses();
    void RunUpdateInstallmentsStatus();
    void EnqueueHrComponentCacheRefresh(Guid companyId);
    /// <summary>
    /// onlySettled defaults to true and companyId to null.
    /// </summary>
    void EnqueueOvertimeExport(bool onlySettled = true, Guid? companyId = null);
    void EnqueueUniKdExport(Guid companyId, string filePath);
    void RunBrokerDeliveryMessageJob();
    void EnqueueTranslationValidation(Guid companyId);
    bool IsTranslationValidationRunning(Guid companyId);
    void RunMessagingExchangePollingJob();
}

public interface IJobQueueManager
{
    /// <summary>
    /// The caller supplies the job queue cache along with the success flag.
    /// </summary>
    Task DequeueJob(Guid queueId, bool successfully, Core.Jobs.IJobQueueCache jobQueueCache);
}

/// <summary>
/// Syncs remote work from VDesk delegations
/// </summary>
public interface IVDeskDelegationSyncService
{
    /// <summary>
    /// Performs full synchronization of remote work time from VDesk delegations
    /// </summary>
    Task Sync(Guid companyId, CancellationToken cancellationToken = default);
}
