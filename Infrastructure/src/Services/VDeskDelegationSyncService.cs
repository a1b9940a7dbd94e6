/*
 * Synchronizes delegations from a company's V-Desk endpoint into local user applications. Sync
 * reads the company's past and future day window, fetches the delegation list over HTTP, and keeps
 * the ones VDeskDelegationStatuses.IsOpen accepts. It then runs three steps in order: updating
 * dates of already linked applications, cancelling linked applications whose delegation is no
 * longer open, and importing new delegations. Each link is a UserApplicationExternalReference row
 * keyed by company, ExternalSourceSystem.VDeskDelegation and the VdeskID as text. All steps share
 * one IAppDbContext, so entities loaded in a step are tracked and saved through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Repositories.Job;
using Application.Core.Repositories.Overtimes;
using Application.Controllers.Resources;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.UserApplications;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Services
{
    /// <summary>
    /// Sync is the only public entry point and handles one company per call.
    /// </summary>
    internal sealed class VDeskDelegationSyncService : IVDeskDelegationSyncService
    {
        /// <summary>
        /// Entities loaded through context are changed in place and persisted by SaveChangesAsync,
        /// so all steps of one Sync share the same tracked set.
        /// </summary>
        private IAppDbContext context;
        private ILogger<VDeskDelegationSyncService> logger;
        private IUserApplicationRepository userApplicationRepository;
        private IOvertimeManager overtimeManager;
        private IUnitOfWork unitOfWork;
        private ICache userCache;
        private IHttpClientService clientService;
        private ICurrentUserService currentUserService;

        /// <summary>
        /// Fallback window sizes in days, used by GetSyncRange when the company's own setting is
        /// null, zero or negative.
        /// </summary>
        internal const int DefaultSyncPastDays = 7;
        internal const int DefaultSyncFutureDays = 90;

        public VDeskDelegationSyncService(
            IAppDbContext context,
            ILogger<VDeskDelegationSyncService> logger,
            IUserApplicationRepository userApplicationRepository,
            IOvertimeManager overtimeManager,
            IUnitOfWork unitOfWork,
            ICache userCache,
            IHttpClientService clientService,
            ICurrentUserService currentUserService
        )
        {
            this.context = context;
            this.logger = logger;
            this.userApplicationRepository = userApplicationRepository;
            this.overtimeManager = overtimeManager;
            this.unitOfWork = unitOfWork;
            this.userCache = userCache;
            this.clientService = clientService;
            this.currentUserService = currentUserService;
        }

        /// <summary>
        /// A null fetch result (missing URL, HTTP error, timeout or cancellation) stops the whole
        /// run, while an empty list still runs all three steps. With no open delegations, the date
        /// update and the import return at once, but CancelClosedDelegations treats every active
        /// linked application in the window as a candidate.
        /// </summary>
        public async Task Sync(Guid companyId, CancellationToken cancellationToken = default)
        {
            // Called before any query or repository call, so every call below runs with the
            // company already set on the current-user service.
            currentUserService.SetCompanyId(companyId);

            var (fromDate, toDate) = await GetSyncRange(companyId, cancellationToken);
            var delegations = await FetchDelegations(companyId, fromDate, toDate, cancellationToken);
            if (delegations == null)
            {
                logger.LogWarning(
                    "[VDeskDelegation] Synchronization aborted for company {CompanyId}",
                    companyId
                );
                return;
            }

            // Only open delegations drive updates and imports, and they also define which links
            // count as still open when cancelling.
            var openDelegations = delegations
                .Where(d => VDeskDelegationStatuses.IsOpen(d.Status))
                .ToList();

            await UpdateDelegationDates(companyId, openDelegations, cancellationToken);
            await CancelClosedDelegations(companyId, openDelegations, fromDate, toDate, cancellationToken);
            await ImportDelegationsAsUserApplications(companyId, openDelegations, cancellationToken);
        }

        /// <summary>
        /// Builds the window from today's date. For example, a setting of 14 past days and a null
        /// future setting gives today minus 14 days to today plus 90 days (DefaultSyncFutureDays).
        /// A missing company row falls back to both defaults.
        /// </summary>
        private async Task<(DateTime From, DateTime To)> GetSyncRange(
            Guid companyId,
            CancellationToken cancellationToken
        )
        {
            var settings = await context
                .Companies.Where(c => c.Id == companyId)
                .Select(c => new
                {
                    VDeskSyncPastDays = (int?)c.VDeskSyncPastDays,
                    VDeskSyncFutureDays = (int?)c.VDeskSyncFutureDays,
                })
                .FirstOrDefaultAsync(cancellationToken);

            // The pattern "is > 0" is false for null, so null and non-positive values both fall
            // back to the default.
            var pastDays = settings?.VDeskSyncPastDays is > 0
                ? settings.VDeskSyncPastDays.Value
                : DefaultSyncPastDays;

            var futureDays = settings?.VDeskSyncFutureDays is > 0
                ? settings.VDeskSyncFutureDays.Value
                : DefaultSyncFutureDays;

            // DateTime.Today is the local date with no time part, so both bounds are midnight
            // local dates.
            return (
                DateTime.Today.AddDays(-pastDays),
                DateTime.Today.AddDays(futureDays)
            );
        }

        /// <summary>
        /// Widens the sync window by one year on each side for the second fetch in
        /// CancelClosedDelegations. A delegation that now lies outside the sync window but still
        /// exists in V-Desk is then found, and its application is not cancelled.
        /// </summary>
        private static (DateTime From, DateTime To) GetCancellationVerificationRange(DateTime from, DateTime to)
        {
            return (from.AddYears(-1), to.AddYears(1));
        }

        /// <summary>
        /// Returns false and logs when either date does not parse or the end date is before the
        /// start date, and both outputs are then default(DateTime). Equal start and end dates are
        /// accepted and give a one-day range.
        /// </summary>
        private bool TryParseDelegationDates(
            VDeskDelegationStatusDto delegation,
            out DateTime startDate,
            out DateTime endDate
        )
        {
            startDate = default;
            endDate = default;

            var parsedStartDate = VDeskDateParser.Parse(delegation.StartDate);
            var parsedEndDate = VDeskDateParser.Parse(delegation.EndDate);

            if (parsedStartDate is null || parsedEndDate is null)
            {
                logger.LogWarning(
                    "Invalid dates for VDeskID {VDeskID}",
                    delegation.VdeskID
                );
                return false;
            }

            // Time parts are dropped, so comparisons with stored application dates are by calendar
            // day.
            startDate = parsedStartDate.Value.ToDateTime().Date;
            endDate = parsedEndDate.Value.ToDateTime().Date;

            if (endDate < startDate)
            {
                logger.LogWarning(
                    "Invalid date range for VDeskID {VDeskID}. End date {EndDate:yyyy-MM-dd} is before start date {StartDate:yyyy-MM-dd}",
                    delegation.VdeskID,
                    endDate,
                    startDate
                );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates user applications through the repository's public import for open delegations
        /// that have no active linked application, and records a link for each successful import.
        /// If the existing reference points at an application with status Odrzucony or Anulowany,
        /// the delegation is imported again and that reference row is repointed to the new
        /// application, with no second row added.
        /// </summary>
        private async Task ImportDelegationsAsUserApplications(
            Guid companyId,
            List<VDeskDelegationStatusDto> delegations,
            CancellationToken cancellationToken
        )
        {
            if (delegations.Count == 0)
            {
                return;
            }

            // Users come from the per-company cache, and matching below is by email only.
            var cachedUsers = userCache.GetUsersByCompany(companyId).ToList();
            var delegationApplicationTypeId = await context.Companies
                .Where(c => c.Id == companyId)
                .Select(c => c.VDeskDelegationDefinitionId)
                .FirstOrDefaultAsync(cancellationToken);

            // Without a configured definition nothing can be imported, so the method exits before
            // touching any reference, and LastSeenAt stays as it was.
            if (delegationApplicationTypeId is null)
            {
                logger.LogWarning(
                    "Application type is missing (VDeskDelegationDefinitionId) for company {CompanyId}",
                    companyId
                );
                return;
            }

            var applicationTypeId = delegationApplicationTypeId.Value;
            // One UTC timestamp is shared by every reference touched in this run.
            var sync = DateTime.UtcNow;

            var allExternalIds = delegations.Select(d => d.VdeskID.ToString()).Distinct().ToList();
            // ToDictionaryAsync throws on a repeated key, so this relies on at most one reference
            // per ExternalId for this company and source.
            var existingRefs = await context
                .UserApplicationExternalReferences
                .Include(x => x.UserApplication)
                .Where(x =>
                    x.CompanyId == companyId
                    && x.SourceSystem == ExternalSourceSystem.VDeskDelegation
                    && allExternalIds.Contains(x.ExternalId)
                )
                .ToDictionaryAsync(x => x.ExternalId, cancellationToken);

            var importModels = new List<PublicUserApplicationImportModel>();
            // Kept in the same order as importModels, because results are matched back to these
            // entries by index.
            var importedExternalIds = new List<(string ExternalID, UserApplicationExternalReference? ExternalReference)>();
            // Seeded with ExternalIds that already have an active application. Add then also
            // rejects a VdeskID that appears twice in the list, so only its first occurrence is
            // imported.
            var processedExternalIds = new HashSet<string>(
                existingRefs
                    .Where(x =>
                        x.Value.UserApplication.Status != ApplicationStatus.Odrzucony
                        && x.Value.UserApplication.Status != ApplicationStatus.Anulowany
                    )
                    .Select(x => x.Key)
            );

            foreach (var delegation in delegations)
            {
                var extId = delegation.VdeskID.ToString();
                // An active linked application only has its LastSeenAt refreshed; its dates are
                // handled by UpdateDelegationDates.
                if (existingRefs.TryGetValue(extId, out var existingRef)
                    && existingRef.UserApplication.Status != ApplicationStatus.Odrzucony
                    && existingRef.UserApplication.Status != ApplicationStatus.Anulowany
                )
                {
                    existingRef.LastSeenAt = sync;
                    continue;
                }

                if (!processedExternalIds.Add(extId))
                {
                    continue;
                }

                // Case-insensitive email match. The first cached user wins if several share the
                // address, and a delegation with no match is skipped.
                var user = cachedUsers.FirstOrDefault(u =>
                    string.Equals(
                        u.Email,
                        delegation.User,
                        StringComparison.OrdinalIgnoreCase
                    )
                );
                if (user is null)
                {
                    logger.LogWarning("User not found for email {Email}", delegation.User);
                    continue;
                }

                if (!TryParseDelegationDates(delegation, out var parsedStartDate, out var parsedEndDate))
                {
                    continue;
                }
                // For example, Number N-1, Description Trip and VdeskID 42 give the text "N-1 -
                // Trip (VDeskID: 42)".
                var substantiation = $"{delegation.Number} - {delegation.Description} (VDeskID: {delegation.VdeskID})";

                // Dates are sent as Unix timestamps of the day values, and no times are given.
                importModels.Add(
                    new PublicUserApplicationImportModel()
                    {
                        UserId = user.Id,
                        DefinitionId = applicationTypeId,
                        StartDate = parsedStartDate.ToUnixTimestamp(),
                        EndDate = parsedEndDate.ToUnixTimestamp(),
                        TimeStart = null,
                        TimeEnd = null,
                        Substantiation = substantiation,
                    }
                );
                // existingRef is null for a new delegation and holds the inactive reference
                // otherwise, which decides below between repointing a row and adding one.
                importedExternalIds.Add((extId, existingRef));
            }

            // When nothing is imported, saving is still needed to persist the LastSeenAt values
            // set above.
            if (importModels.Count == 0)
            {
                if (existingRefs.Count > 0)
                {
                    await context.SaveChangesAsync(cancellationToken);
                }

                return;
            }

            var results = await userApplicationRepository.ImportPublicUserApplications(
                companyId,
                null,
                importModels
            );

            // Pairs each result with its external id by position, bounded by the shorter list so
            // neither list is indexed past its end.
            for (
                int i = 0;
                i < Math.Min(results.Count, importedExternalIds.Count);
                i++
            )
            {
                var result = results[i];
                if (!result.Success)
                {
                    logger.LogWarning(
                        "Import error for user {UserId}, def {DefId}: {Error}",
                        result.UserId,
                        result.DefinitionId,
                        result.Error
                    );
                    continue;
                }

                // A successful result without a positive id gets no reference, so that delegation
                // is offered for import again on the next run.
                if (result.Id <= 0)
                {
                    continue;
                }

                var (extId, existingRef) = importedExternalIds[i];
                if (existingRef is not null)
                {
                    // The reference row is already tracked, so the final save writes the new
                    // application id and timestamp.
                    existingRef.UserApplicationId = result.Id;
                    existingRef.LastSeenAt = sync;
                    continue;
                }

                await context.UserApplicationExternalReferences.AddAsync(
                    new UserApplicationExternalReference
                    {
                        CompanyId = companyId,
                        UserApplicationId = result.Id,
                        SourceSystem = ExternalSourceSystem.VDeskDelegation,
                        ExternalId = extId,
                        LastSeenAt = sync,
                    },
                    cancellationToken
                );
            }

            // One save persists all LastSeenAt updates, repointed references and new reference
            // rows.
            await context.SaveChangesAsync(cancellationToken);
        }

        /// <summary>
        /// Looks up the user named exactly "admin". FirstAsync throws if there is none, which
        /// aborts the calling step. This id is recorded as the actor on automatic date changes and
        /// cancellations.
        /// </summary>
        private async Task<string> GetSystemAdminUserId(CancellationToken cancellationToken)
        {
            return await context.Users
                .Where(x => x.UserName == "admin")
                .Select(x => x.Id)
                .FirstAsync(cancellationToken);
        }

        /// <summary>
        /// Moves the dates of active linked applications to the dates now in V-Desk, one
        /// application at a time. It saves and refreshes caches after each application, so overtime
        /// is recalculated against the new range.
        /// </summary>
        private async Task UpdateDelegationDates(
            Guid companyId,
            IReadOnlyCollection<VDeskDelegationStatusDto> openDelegations,
            CancellationToken cancellationToken
        )
        {
            if (openDelegations.Count == 0)
            {
                return;
            }

            // Keyed by VdeskID text. When the same VdeskID appears more than once, the first
            // occurrence with valid dates is used.
            var parsedDelegations = new Dictionary<string, (DateTime StartDate, DateTime EndDate)>();
            foreach (var dto in openDelegations)
            {
                var externalId = dto.VdeskID.ToString();
                if (parsedDelegations.ContainsKey(externalId))
                {
                    continue;
                }

                if (TryParseDelegationDates(dto, out var startDate, out var endDate))
                {
                    parsedDelegations.Add(
                        externalId,
                        (startDate, endDate)
                    );
                }
            }

            if (parsedDelegations.Count == 0)
            {
                return;
            }

            var externalIds = parsedDelegations.Keys.ToList();
            // Overtimes are loaded with both Source and Destination because both dates are read
            // below to choose the days to recalculate.
            var localReferences = await context.UserApplicationExternalReferences
                .Include(x => x.UserApplication)
                    .ThenInclude(x => x.Overtimes)
                        .ThenInclude(x => x.Source)
                .Include(x => x.UserApplication)
                    .ThenInclude(x => x.Overtimes)
                        .ThenInclude(x => x.Destination)
                .Where(x =>
                    x.CompanyId == companyId
                    && x.SourceSystem == ExternalSourceSystem.VDeskDelegation
                    && externalIds.Contains(x.ExternalId)
                    && x.UserApplication.Status != ApplicationStatus.Odrzucony
                    && x.UserApplication.Status != ApplicationStatus.Anulowany
                )
                .ToListAsync(cancellationToken);

            if (localReferences.Count == 0)
            {
                return;
            }

            string? systemAdminUserId = null;
            int updatedCount = 0;

            foreach (var reference in localReferences)
            {
                var application = reference.UserApplication;
                // The indexer finds every reference, since the query only returned ExternalIds
                // taken from parsedDelegations' keys.
                var (newStartDate, newEndDate) = parsedDelegations[reference.ExternalId];

                if (application.StartDate == newStartDate && application.EndDate == newEndDate)
                {
                    continue;
                }

                // A skipped application is left unchanged and not counted. It is tried again on
                // every run while its dates still differ.
                if (!application.AllowChangeDates())
                {
                    logger.LogWarning(
                        "[VDeskDelegation] Skipping date update for application {ApplicationId}. Change dates not allowed in current state.",
                        application.Id
                    );
                    continue;
                }

                // Times are passed only when the application has them, so the conflict check
                // covers the same time slot on the new days.
                if (
                    userApplicationRepository.ValidateApplicationDateChangeConflict(
                        application.ApplicationId,
                        application.Id,
                        application.OwnerId,
                        companyId,
                        newStartDate,
                        newEndDate,
                        application.HasTime() ? application.GetStartTime() : null,
                        application.HasTime() ? application.GetEndTime() : null,
                        out var conflictMessage
                    ).Failed
                )
                {
                    logger.LogWarning(
                        "[VDeskDelegation] Skipping date update for application {ApplicationId}. Conflict validation failed: {Message}",
                        application.Id,
                        conflictMessage
                    );
                    continue;
                }

                // Looked up once, on the first application that actually changes, and reused for
                // the rest.
                systemAdminUserId ??= await GetSystemAdminUserId(cancellationToken);
                var oldStartDate = application.StartDate;
                var oldEndDate = application.EndDate;

                if (application.ErpStatus == ErpStatus.Wyslany)
                {
                    application.ErpStatus = ErpStatus.OczekiwanieNaWysylke;
                }

                // Records the old and new ranges in the acceptance history, with the admin user as
                // author.
                application.Acceptances.Add(
                    new AcceptanceHistory
                    {
                        Note = $"Automatyczna zmiana dat z V-desk {oldStartDate:yyyy-MM-dd}-{oldEndDate:yyyy-MM-dd} -> {newStartDate:yyyy-MM-dd}-{newEndDate:yyyy-MM-dd}",
                        UserId = systemAdminUserId,
                    }
                );

                application.StartDate = newStartDate;
                application.EndDate = newEndDate;

                // Saved per application so the cache reload below reads the new dates from the
                // database.
                await context.SaveChangesAsync(cancellationToken);
                await userApplicationRepository.UserApplicationCache.LoadByCondition(
                    c => c.Id == application.Id,
                    context,
                    true,
                    cancellationToken
                );

                if (application.Overtimes.Count > 0)
                {
                    // The new and old start and end dates, plus every day the existing overtimes point at,
                    // are recalculated. This way both the days that lose coverage and the days
                    // that gain it get their overtime rebuilt.
                    var datesToCalculate = new List<DateTime>
                    {
                        application.StartDate,
                        oldStartDate,
                        application.EndDate,
                        oldEndDate,
                    };

                    foreach (var overtime in application.Overtimes)
                    {
                        datesToCalculate.Add(overtime.Source.Date);
                        datesToCalculate.Add(overtime.Destination.Date);
                    }

                    datesToCalculate = datesToCalculate.Distinct().ToList();

                    // Existing overtimes are deleted and saved before recalculation, and the
                    // application cache is reloaded so it no longer holds them.
                    context.RemoveRange(application.Overtimes);
                    await context.SaveChangesAsync(cancellationToken);
                    await userApplicationRepository.UserApplicationCache.LoadByCondition(
                        c => c.Id == application.Id,
                        context,
                        true,
                        cancellationToken
                    );
                    // Preloads the owner's overtime cache entries whose Date equals the first day
                    // of the month of any day to recalculate, so each month touched is loaded
                    // before CalculateDay runs.
                    await overtimeManager.GetCache().LoadByCondition(
                        c =>
                            c.UserId == application.OwnerId
                            && datesToCalculate.Select(d => d.Date.GetFirstDayOfMonth()).Contains(c.Date),
                        context,
                        true,
                        cancellationToken
                    );

                    // Days are recalculated in ascending order. For example, moving a range from
                    // days 10–12 to days 11–14 recalculates days 10, 11, 12 and 14, plus any
                    // overtime source and destination days.
                    foreach (var date in datesToCalculate.OrderBy(c => c.Date))
                    {
                        await overtimeManager.CalculateDay(date, application.OwnerId, companyId);
                    }

                    // Final reload so the application cache reflects the state after
                    // recalculation.
                    await userApplicationRepository.UserApplicationCache.LoadByCondition(
                        c => c.Id == application.Id,
                        context,
                        true,
                        cancellationToken
                    );
                }

                // Counts only applications whose dates were actually changed.
                updatedCount++;
            }

            if (updatedCount > 0)
            {
                logger.LogInformation(
                    "[VDeskDelegation] Updated dates for {Count} local delegations from V-Desk snapshot for company {CompanyId}",
                    updatedCount,
                    companyId
                );
            }
        }

        /// <summary>
        /// Cancels active linked applications whose delegation is no longer open, but only after a
        /// second, wider V-Desk fetch confirms that the delegation should not be kept.
        /// </summary>
        private async Task CancelClosedDelegations(
            Guid companyId,
            IReadOnlyCollection<VDeskDelegationStatusDto> openDelegations,
            DateTime from,
            DateTime to,
            CancellationToken cancellationToken
        )
        {
            // Ordinal comparison, using the same VdeskID ToString form that is stored as
            // ExternalId when references are created.
            var openExternalIds = openDelegations
                .Select(d => d.VdeskID.ToString())
                .ToHashSet(StringComparer.Ordinal);

            // Candidates are active applications that overlap the sync window and whose ExternalId
            // is not among the open ones. An application wholly outside the window is never
            // checked. For example, with a window of today minus 7 to today plus 90, an
            // application that ended eight days ago is never a candidate.
            var referencesToVerify = await context
                .UserApplicationExternalReferences.Include(x => x.UserApplication)
                .Where(x =>
                    x.CompanyId == companyId
                    && x.SourceSystem == ExternalSourceSystem.VDeskDelegation
                    && x.UserApplication.Status != ApplicationStatus.Odrzucony
                    && x.UserApplication.Status != ApplicationStatus.Anulowany
                    && x.UserApplication.EndDate >= from
                    && x.UserApplication.StartDate <= to
                    && !openExternalIds.Contains(x.ExternalId)
                )
                .ToListAsync(cancellationToken);

            // Returning here avoids the second HTTP call when there is nothing to verify.
            if (referencesToVerify.Count == 0)
            {
                return;
            }

            var (verificationFrom, verificationTo) = GetCancellationVerificationRange(from, to);
            var verificationDelegations = await FetchDelegations(companyId, verificationFrom, verificationTo, cancellationToken);
            // A failed verification fetch cancels nothing, so a failure in this second request
            // leaves every application as it is.
            if (verificationDelegations == null)
            {
                logger.LogWarning("[VDeskDelegation] Cancellation skipped for company {CompanyId}. Verification snapshot fetch failed.", companyId);
                return;
            }

            // Uses ShouldKeepExistingApplication instead of IsOpen, so the statuses that protect
            // an existing application can differ from those that import or update one.
            var verifiedOpenExternalIds = verificationDelegations
                .Where(d => VDeskDelegationStatuses.ShouldKeepExistingApplication(d.Status))
                .Select(d => d.VdeskID.ToString())
                .ToHashSet(StringComparer.Ordinal);

            var referencesToCancel = referencesToVerify
                .Where(x => !verifiedOpenExternalIds.Contains(x.ExternalId))
                .ToList();

            if (referencesToCancel.Count == 0)
            {
                return;
            }

            // Only looked up when at least one application will be cancelled.
            var systemAdminUserId = await GetSystemAdminUserId(cancellationToken);

            foreach (var reference in referencesToCancel)
            {
                // Each cancellation is completed through the unit of work with the application id
                // and the UserApplication cache type before the next one starts.
                await userApplicationRepository.Cancel(
                    reference.UserApplication,
                    systemAdminUserId,
                    "Automatyczne anulowanie z V-desk: delegacja nie wystepuje juz wsrod OTWARTYCH",
                    false
                );
                await unitOfWork.CompleteAsync(reference.UserApplication.Id, CacheType.UserApplication);
            }

            logger.LogInformation(
                "[VDeskDelegation] Canceled {Count} local delegations missing in V-Desk snapshot for company {CompanyId}",
                referencesToCancel.Count,
                companyId
            );
        }

        /// <summary>
        /// Returns null when the company has no usable URL or the request fails in any way. Callers
        /// treat null as "do not act" and any list, even an empty one, as a full snapshot.
        /// </summary>
        private async Task<List<VDeskDelegationStatusDto>?> FetchDelegations(
            Guid companyId,
            DateTime fromDate,
            DateTime toDate,
            CancellationToken cancellationToken
        )
        {
            var companySettings = await context
                .Companies.Where(c => c.Id == companyId)
                .Select(c => new { c.VDeskApiUrl })
                .FirstOrDefaultAsync(cancellationToken);

            if (companySettings == null || string.IsNullOrWhiteSpace(companySettings.VDeskApiUrl))
            {
                logger.LogWarning(
                    "[VDeskDelegation] VDeskDelegationBaseUrl not configured for company {CompanyId}",
                    companyId
                );
                return null;
            }

            // The range goes to the endpoint as date-only from and to query parameters appended to
            // the trimmed base URL.
            var url = QueryHelpers.AddQueryString(
                companySettings.VDeskApiUrl.Trim(),
                new Dictionary<string, string>
                {
                    ["from"] = fromDate.ToString("yyyy-MM-dd"),
                    ["to"] = toDate.ToString("yyyy-MM-dd"),
                }
            );

            logger.LogInformation("[VDeskDelegation] Calling V-Desk: {Url}", url);

            // The linked source ends the request either when the caller cancels or after 30
            // seconds.
            using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            timeoutCts.CancelAfter(TimeSpan.FromSeconds(30));

            // Every exception is logged and turned into null instead of propagating. This includes
            // a non-success status from EnsureSuccessStatusCode, a timeout and caller
            // cancellation.
            try
            {
                using var client = clientService.CreateClient();
                client.DefaultRequestHeaders.Add("User-Agent", "Epracownik");

                var response = await client.GetAsync(url, timeoutCts.Token);
                response.EnsureSuccessStatusCode();
                var result = await response.Content.ReadFromJsonAsync<List<VDeskDelegationStatusDto>>(
                    timeoutCts.Token
                );

                // A JSON null body becomes an empty list, which callers treat as a valid snapshot
                // with no delegations.
                return result ?? [];
            }
            catch (Exception ex)
            {
                logger.LogError(
                    ex,
                    "[VDeskDelegation] Error while calling V-Desk for company {CompanyId}",
                    companyId
                );
                return null;
            }
        }
    }
}
