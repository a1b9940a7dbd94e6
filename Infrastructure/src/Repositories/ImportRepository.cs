/*
 * Imports HR component values from an ERP service into a company's users and reads back when
 * synchronization last finished. FullSynchronization runs ProcessSynchronization between the ERP
 * interceptor's pre- and post-processing steps. ImportHrValues fetches values in two ERP batches:
 * components that were never synchronized are fetched in full, and the others are fetched since
 * the oldest recorded synchronization. It passes them to ImplementErpData, stamps the components,
 * then fetches full history again for flagged or selected users and refreshes the user cache.
 * ImplementErpData rebuilds each user's stored values, using SetGuids to group rows and
 * AddValuesToTheUserComponent to build entities, and saves them through the shared context.
 */
using System.Diagnostics;
using Application.Abstractions;
using Application.CaApplication.Imports.Dto;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Repositories;
using Application.Core.Service;
using Application.Core.Service.Interceptors.Interfaces;
using Application.Core.Solid.Cache;
using Application.Signalr;
using AutoMapper;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Domain.Hr;
using Domain.HrComponents;
using EntityFramework.Exceptions.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Repositories;

internal sealed partial class ImportRepository : IImportRepository
{
    private readonly ICompanyRepository _companyRepository;
    private readonly IAppDbContext _context;
    private readonly ILogger<ImportRepository> _logger;
    private readonly IUnitOfWork _unitOfWork;
    private readonly IErpService _erp;
    private readonly ICache _cache;
    private readonly IApplicationUserRepository _userRepository;
    private readonly IAppHubService _hubService;
    private readonly IRepositoryWrapper _repository;
    private readonly IAppHubService _hub;
    private readonly IMapper _mapper;
    private readonly IApplicationRepository _applicationRepository;
    private readonly ICacheManager _cacheManager;
    private readonly ICalendarRepository _calendarRepository;
    private readonly ILogRepository _logRepository;
    private readonly ILicenseService _licenseService;
    private readonly ISepLogger _sepLogger;
    private readonly IErpSyncInterceptor _erpSyncInterceptor;

    /// <summary>
    /// Assigns each injected dependency to its field as given, with no null checks.
    /// </summary>
    public ImportRepository(ICompanyRepository companyRepository, IAppDbContext context, ILogger<ImportRepository> logger, IUnitOfWork unitOfWork, IErpService erp, ICache cache, IApplicationUserRepository userRepository, IAppHubService hubService, IRepositoryWrapper repository, IAppHubService hub, IMapper mapper, IApplicationRepository applicationRepository, ICacheManager cacheManager, ICalendarRepository calendarRepository, ILogRepository logRepository, ILicenseService licenseService, ISepLogger sepLogger, IErpSyncInterceptor erpSyncInterceptor)
    {
        this._companyRepository = companyRepository;
        this._context = context;
        this._logger = logger;
        this._unitOfWork = unitOfWork;
        this._erp = erp;
        this._cache = cache;
        this._userRepository = userRepository;
        this._hubService = hubService;
        this._repository = repository;
        this._hub = hub;
        this._mapper = mapper;
        this._applicationRepository = applicationRepository;
        this._cacheManager = cacheManager;
        this._calendarRepository = calendarRepository;
        this._logRepository = logRepository;
        this._licenseService = licenseService;
        this._sepLogger = sepLogger;
        this._erpSyncInterceptor = erpSyncInterceptor;
    }

    /// <summary>
    /// Returns the newest cached log time of a completed synchronization for the company, or null
    /// when no matching entry exists.
    /// </summary>
    public DateTime? GetLastSuccessfulSynchronizationDate(Guid companyId)
    {
        // Only synchronization stop entries with the completion marker count, and only with
        // Success or Info status. An entry with error status or any other marker is ignored even
        // when it is newer.
        var lastLog = _logRepository.GetLogsFromCache(companyId)
            .Where(c => c.CompanyId == companyId &&
                        c.Source == "synchronization" &&
                        c.OperationType == OperationType.Stop && c.StackTrace == "The_synchronization_has_been_completed" &&
                        (c.Status == LogStatus.Success || c.Status == LogStatus.Info))
            .OrderByDescending(c => c.DateTime)
            .Select(c => new { c.DateTime }).FirstOrDefault();

        return lastLog?.DateTime;
    }

    /// <summary>
    /// The interceptor results are only logged, so a failed pre-process does not prevent the
    /// synchronization, and the return value comes from ProcessSynchronization alone. If
    /// ProcessSynchronization throws, post-processing is skipped and the exception propagates.
    /// </summary>
    public async Task<bool> FullSynchronization(string companyId, string? currentUserId, SynchronizationRegion region = SynchronizationRegion.All, string sourceLanguage = "pl")
    {
        // Pre-sync processing
        var preSyncResult = await this._erpSyncInterceptor.PreProcess(companyId, currentUserId);
        // Issues in pre-processing are logged as a warning instead of information; execution
        // continues either way.
        if (preSyncResult.IsSuccess)
        {
            _logger.LogInformation("Pre-sync processing completed successfully: {Message}", preSyncResult.OverallMessage);
        }
        else
        {
            _logger.LogWarning("Pre-sync processing completed with issues: {Message}", preSyncResult.OverallMessage);
        }

        bool processSynchronizationResult = await ProcessSynchronization(companyId, currentUserId, region, sourceLanguage);

        // Post-sync processing
        var postSyncResult = await this._erpSyncInterceptor.PostProcess(companyId, currentUserId);
        // Post-processing outcome is logged the same way and has no effect on the returned result.
        if (postSyncResult.IsSuccess)
        {
            _logger.LogInformation("Post-sync processing completed successfully: {Message}", postSyncResult.OverallMessage);
        }
        else
        {
            _logger.LogWarning("Post-sync processing completed with issues: {Message}", postSyncResult.OverallMessage);
        }

        return processSynchronizationResult;
    }

    /// <summary>
    /// companyId must be a Guid string, or the Guid constructor throws before any work is done.
    /// Returns false when an ERP fetch returned null. Exceptions raised while saving propagate to
    /// the caller.
    /// </summary>
    public async Task<bool> ImportHrValues(string companyId, string userIdFromToken, Application.Core.Repositories.ReloadType reloadType, bool notifyListeners = false, List<string> userIds = null, bool showLog = false)
    {
        Guid guidCompanyId = new Guid(companyId);
        // Without a user from the token, the importer account's id is used for the log entries.
        if (string.IsNullOrWhiteSpace(userIdFromToken))
        {
            userIdFromToken = await _repository.User.GetImporterId();
        }
        // Captured before any ERP call and later written as every component's LastSynchronization.
        // The next run's incremental fetch therefore starts at or before this moment and also
        // picks up ERP changes made while this run was in progress.
        DateTime startModifiedDate = DateTime.Now;

        // The log message key differs when only selected users are imported, so the two kinds of
        // run can be told apart in the log.
        string stackTrace = "downloading_hr_component_values";
        if(userIds != null)
        {
            stackTrace = "Pobieranie wartości hr dla wybranych użytkowników";
        }

        // Start and stop entries go to the synchronization log only when showLog is set.
        if (showLog)
        {
            await this._sepLogger.Information(userIdFromToken,
                         guidCompanyId, OperationType.Start, stackTrace);
        }

        Stopwatch watch = new Stopwatch();
        watch.Start();
        Company company = await this._companyRepository.FindByIdAsync(companyId);
        // Loads the company's component contact rows whose model has a positive ElementId; these
        // drive both ERP fetches.
        List<HrComponentContact> components = await _context.HrComponentContact.Include(x=> x.HrComponentModel)
                                                                          .Where(c => c.HrComponentModel.CompanyId == guidCompanyId && c.HrComponentModel.ElementId != null && c.HrComponentModel.ElementId > 0)
                                                                          .ToListAsync();

        // With nothing to import, the method returns success early. No elapsed-time line and no
        // stop log entry are written, even if a start entry was logged.
        if (components.Count == 0)
        {
            return true;
        }
        // ElementId is non-null here because the query above filtered on it.
        var allComponentIds = components.Select(c => c.HrComponentModel.ElementId!.Value).ToList();

        bool failed = false;
        List<string> updatedUsersIds = new List<string>();

        // The incremental fetch uses the earliest stamp among synchronized components. For
        // example, if component 10 was stamped before component 20, both are fetched from
        // component 10's stamp.
        var oldestSyncDate = components.Any(x => x.LastSynchronization.HasValue) ?
                                 components.Where(x => x.LastSynchronization.HasValue).Min(x => x.LastSynchronization.Value)
                                 : (DateTime?)null;

        // Components with no stamp yet are fetched with no start date, so their full history is
        // read.
        var notSyncedComponentElementIds = components.Where(x => !x.LastSynchronization.HasValue).Select(x => x.HrComponentModel.ElementId!.Value).ToList();

        List<HrComponentUserValueErpModel> erpValuesToSyncFromBeginning;
        // The ERP is called only if at least one component is unsynchronized.
        if (notSyncedComponentElementIds.Count > 0)
        {
            erpValuesToSyncFromBeginning = await this._erp.GetComponentValues(company, notSyncedComponentElementIds);
        }
        else
        {
            erpValuesToSyncFromBeginning = new List<HrComponentUserValueErpModel>();
        }
        // A null response counts as a failure, but the list is replaced with an empty one so the
        // other batch is still applied.
        if (erpValuesToSyncFromBeginning == null)
        {
            _logger.LogWarning("Failed to get hr value from beginning. Company id: {companyId}", companyId);
            failed = true;
            erpValuesToSyncFromBeginning = new List<HrComponentUserValueErpModel>();
        }

        List<HrComponentUserValueErpModel> erpValuesToSyncUpdated;
        // notSyncedComponentElementIds is a subset of allComponentIds. Equal counts therefore mean
        // every component is unsynchronized and no incremental fetch is needed. With element ids
        // 10, 20 and 30 where only 30 is unsynchronized, this fetches 10 and 20 since
        // oldestSyncDate.
        if (allComponentIds.Count != notSyncedComponentElementIds.Count)
        {
            erpValuesToSyncUpdated = await this._erp.GetComponentValues(company, allComponentIds.Except(notSyncedComponentElementIds), oldestSyncDate);
        }
        else
        {
            erpValuesToSyncUpdated = new List<HrComponentUserValueErpModel>();
        }

        // Handled like the first batch: the run is flagged as failed and continues with an empty
        // list.
        if (erpValuesToSyncUpdated == null)
        {
            _logger.LogWarning("Failed to fetch hr value update. Company id: {companyId}", companyId);
            failed = true;
            erpValuesToSyncUpdated = new List<HrComponentUserValueErpModel>();
        }

        // Both batches are applied in one pass. true makes ImplementErpData copy each batch's
        // LastSynchronizationTime onto the component contacts.
        var combinedValues = erpValuesToSyncUpdated.Concat(erpValuesToSyncFromBeginning).ToList();
        updatedUsersIds.AddRange(await ImplementErpData(guidCompanyId, combinedValues, true));

        // Every loaded component is stamped with the run start time, even when a fetch failed. Any
        // stamp set during ImplementErpData on the same tracked contact is replaced.
        foreach (var component in components)
        {
            component.LastSynchronization = startModifiedDate;
        }

        await this._unitOfWork.CompleteAsync();

        // Second pass: selected users when userIds is given, otherwise users flagged with
        // ForceSynchronization. Their values for all components are fetched with no start date, so
        // their full history is reloaded.
        var usersToUpdate = this._context.UserForeignIds.Where(c => c.CompanyId == guidCompanyId);
        if (userIds != null)
        {
            usersToUpdate = usersToUpdate.Where(c => userIds.Contains(c.ApplicationUserId));
        }
        else
        {
            usersToUpdate = usersToUpdate.Where(x => x.ForceSynchronization);
        }

        var usersToUpdateList = await usersToUpdate.ToListAsync();

        if (usersToUpdateList.Count > 0)
        {
            // The users are identified to the ERP by their ForeignId values.
            var userHrComponents = await this._erp.GetComponentValues(company, allComponentIds, null, usersToUpdateList.Select(c => c.ForeignId).ToList());
            // On a null response the ForceSynchronization flags stay set, so these users are
            // retried on the next run.
            if (userHrComponents == null)
            {
                failed = true;
            }
            else
            {
                // false leaves the component contact stamps untouched for this user-scoped pass.
                updatedUsersIds.AddRange(await ImplementErpData(guidCompanyId, userHrComponents, false));
                await _unitOfWork.CompleteAsync();

                // The flags are cleared only after the imported values were saved; this is
                // persisted by the following save.
                foreach (var userToUpdate in usersToUpdateList)
                {
                    userToUpdate.ForceSynchronization = false;
                }
                await _unitOfWork.CompleteAsync();
            }
        }

        // With All, the whole company's users are reloaded into the cache. With ChangesOnly, only
        // updated users are refreshed and optionally pushed to listeners.
        if (reloadType == Application.Core.Repositories.ReloadType.All)
        {
            // The whole company's user list is reloaded into the cache, but only if at least one
            // user received values.
            if (updatedUsersIds.Count > 0)
            {
                var users = await this._userRepository.GetAllAsync(guidCompanyId);
                this._cache.UpdateUsers(users);
            }
        }
        else if (reloadType == Application.Core.Repositories.ReloadType.ChangesOnly)
        {
            // The module info is read once here and passed to every hub notification below.
            var module = await _companyRepository.GetInfoStructureAndContacModule(companyId);
            if (updatedUsersIds.Count > 0)
            {
                // Only users that received values are reloaded, each one updated or added in the
                // cache. Each is pushed to listeners when notifyListeners is set.
                var users = await this._userRepository.GetAllAsync(guidCompanyId, updatedUsersIds);
                foreach (var user in users)
                {
                    this._cache.UpdateOrCreateUser(user);
                    if (notifyListeners)
                    {
                        await this._hubService.UserUpdate(user, companyId, module);
                    }
                }
            }
        }

        // Logs the elapsed milliseconds of the import, including both ERP passes and cache
        // refresh.
        _logger.LogInformation("[ImportHrValues] import finished - " + watch.ElapsedMilliseconds);

        if(showLog)
        {
            // A failed fetch in either pass turns the stop entry into a synchronization error
            // entry.
            if(failed)
            {
                await this._sepLogger.ErrorSynchronization(userIdFromToken,
                                guidCompanyId, stackTrace);
            }
            else
            {
                await this._sepLogger.Information(userIdFromToken,
                                guidCompanyId, OperationType.Stop, stackTrace);
            }
        }
        
        // True only when every ERP call made in this run returned a list.
        return !failed;
    }

    /// <summary>
    /// Assigns a shared Guid to ERP rows that belong to the same entry for one user. Keys combine
    /// start date, finish date, user and DataIndex, and are compared by
    /// AttributeStartEndDateHelper's own equality. The dictionary lives only for this call, so the
    /// same key in another call gets a new Guid.
    /// </summary>
    private void SetGuids(List<ErpValue> erpValue, int erpUserId)
    {
        var iterationDictionary = new Dictionary<AttributeStartEndDateHelper, Guid>();
        var lastItem = default(AttributeStartEndDateHelper);
        foreach (var component in erpValue)
        {
            // An unparseable ValueIndex leaves valueIndex at 0 and is treated as the start of an
            // entry.
            var valueIndex = 0;
            var helper = new AttributeStartEndDateHelper { StartDate = component.Startdate, EndDate = component.FinishDate, UserId = erpUserId, DataIndex = component.DataIndex };
            if (int.TryParse(component.ValueIndex, out var number))
            {
                valueIndex = number;
            }

            // Index 0, or a positive index with an unseen key, opens a group for that key and
            // becomes the last item; an already-seen key reuses its Guid. A positive index whose
            // key was already seen takes the last item's Guid instead of its own key's. For
            // example, with rows K1 index 0, K2 index 0, K1 index 1, the third row gets K2's Guid.
            if ((valueIndex == 0) || (valueIndex > 0 && !iterationDictionary.ContainsKey(helper)))
            {
                if (!iterationDictionary.ContainsKey(helper))
                {
                    iterationDictionary.Add(helper, Guid.NewGuid());
                }

                lastItem = helper;
            }
            else
            {
                // Reached only when the key is already in the dictionary. At that point lastItem
                // has been set by an earlier row, because keys are only added in the branch above.
                helper = lastItem;
            }

            try
            {
                // The lookup is wrapped so the offending row's identifiers are logged before the
                // exception is rethrown unchanged.
                component.Guid = iterationDictionary[helper];
            }
            catch (Exception ex)
            {
                _logger.LogError("************UNEXPECTED ERROR************");
                _logger.LogError($"EmployeeID: {erpUserId}");
                _logger.LogError($"ValueIndex: {component.ValueIndex}");
                _logger.LogError($"HRComponentId: {component.HRComponentId}");
                _logger.LogError($"HRMainComponentId: {component.HRMainComponentId}");
                _logger.LogError($"ErrorMessage: {ex.Message}");
                _logger.LogError($"StackTrace: {ex.StackTrace}");
                _logger.LogError("************UNEXPECTED ERROR************");
                throw;
            }
        }
    }

    /// <summary>
    /// Writes ERP values into the users' component rows and saves them. Returns the application ids
    /// of users that had at least one ERP value. updateLastUpdateField copies each batch's ERP time
    /// onto matching component contacts. Users missing from the cache are skipped with a warning.
    /// </summary>
    private async Task<List<string>> ImplementErpData(Guid companyId, List<HrComponentUserValueErpModel> components, bool updateLastUpdateField)
    {
        var ids = new List<string>();
        var userCache = _cache.GetUsersByCompany(companyId, false);

        var addedHrComponentUserValue = new List<HrComponentUserValue>();
        var addedHrComponentUser = new List<HrComponentUser>();

        // Collects every main and sub element id so one query can load all referenced company
        // components. It also collects each ERP employee id once, since Contains prevents repeats.
        var elementIds = new List<int>();
        var epUserIdsInner = new List<int>();

        foreach (var component in components)
        {
            foreach (var value in component.Values)
            {
                if (value.HRMainComponentId != null) elementIds.Add(value.HRMainComponentId.Value);
                elementIds.Add(value.HRComponentId);
                if (!epUserIdsInner.Contains(value.EmployeeId)) epUserIdsInner.Add(value.EmployeeId);
            }
        }

        // AsSplitQuery runs the many collection includes as separate SQL queries instead of one
        // joined result.
        var hrComponentsOfFoundedUsers = await _context.HrComponents.AsSplitQuery().Include(x => x.VirtualModels)
                                                               .ThenInclude(c => c.Parents)
                                                               .Include(c => c.HrComponentContact)
                                                               .Include(c => c.Attributes)
                                                               .ThenInclude(x => x.Attribute)
                                                               .ThenInclude(x => x.VirtualModels)
                                                               .ThenInclude(x => x.Parents)
                                                               .Include(x => x.HrComponentDictionary)
                                                               .ThenInclude(c => c.Values)
                                                               .Where(c => c.CompanyId == companyId &&
                                                                           (c.ElementId.HasValue && elementIds.Contains(c.ElementId.Value)))
                                                                 .ToListAsync();

        var componentsIds = hrComponentsOfFoundedUsers.Select(c => c.Id);

        // ERP employee ids are resolved to application user ids through _cache.TryFind; ids it
        // returns null for are dropped.
        var epUserIdsList = epUserIdsInner.Select(x => _cache.TryFind(x, companyId)).Where(x => x is not null).Select(x => x!.Id).Distinct().ToList();

        IQueryable<HrComponentUser> applictionUsers = _context.HrComponentUser.Include(c => c.Values)
                                                                             .ThenInclude(c => c.VirtualValues);
        // With more than 1900 users, the query filters by company instead of listing every user
        // id. This loads rows for all company users but keeps the id list out of the query.
        if (epUserIdsList.Count > 1900)
        {
            applictionUsers = applictionUsers.Where(c => c.HrComponentModel.CompanyId == companyId && componentsIds.Contains(c.HrComponentModelId));
        }
        else
        {
            applictionUsers = applictionUsers.Where(c => epUserIdsList.Contains(c.ApplicationUserId) && componentsIds.Contains(c.HrComponentModelId));
        }

        // Existing component rows are grouped per application user for lookup inside the loop
        // below.
        var existingHrComponentUser = await applictionUsers.GroupBy(x => x.ApplicationUserId)
                                                           .ToDictionaryAsync(x => x.Key, x => x.ToList());

        var duplicateErpUserIds = epUserIdsInner.GroupBy(x => x).Where(g => g.Count() > 1).ToList();
        if (duplicateErpUserIds.Any())
        {
            _logger.LogError("Found {Count} duplicate ERP user IDs:", duplicateErpUserIds.Count);
            foreach (var duplicate in duplicateErpUserIds)
            {
                _logger.LogError("ERP user ID {UserId} appears {Count} times", duplicate.Key, duplicate.Count());
            }
        }

        foreach (var erpUserId in epUserIdsInner.Distinct())
        {
            // The cache may not know an ERP employee, for example one with no linked account. Such
            // an employee is skipped, and none of their values are stored.
            var userNullable = userCache!.TryFindByErpId(erpUserId, companyId);
            if (userNullable is null)
            {
                _logger.LogWarning($"User:{erpUserId} not found.");
                continue;
            }
            var user = userNullable;

            // The fallback list is not put back into the dictionary. Rows added to it only serve
            // later components of this same user.
            var hrComponentUser = existingHrComponentUser.GetValueOrDefault(user.Id, new List<HrComponentUser>());

            foreach (var component in components)
            {
                // Only this ERP batch's rows for the current employee are applied here; a batch
                // without any is skipped.
                var valuesForUser = component.Values.Where(c => c.EmployeeId == erpUserId).ToList();
                if (valuesForUser.Count == 0)
                {
                    continue;
                }

                if (!ids.Contains(user.Id))
                {
                    ids.Add(user.Id);
                }

                // Every loaded company component is checked against the employee's rows, not only
                // the one the ERP batch was requested for. Matching is done by element id below.
                foreach (var companyComponent in hrComponentsOfFoundedUsers)
                {
                    // Virtual components are never written from ERP data.
                    if (companyComponent.Type == HrComponentType.Virtual)
                    {
                        continue;
                    }

                    // For attribute components, rows are matched by main component id and then
                    // split per attribute by sub element id. Guids are assigned over the whole
                    // main component before that split.
                    if (companyComponent.Type == HrComponentType.Attribute)
                    {
                        // Only the company's own attributes are written.
                        SetGuids(valuesForUser.Where(c => c.HRMainComponentId == companyComponent.ElementId).ToList(), erpUserId);
                        foreach (var attribute in companyComponent.Attributes.Where(c => c.Attribute.CompanyId == companyId))
                        {
                            var attributeValues = valuesForUser.Where(c => c.HRMainComponentId == companyComponent.ElementId &&
                                                                          c.HRComponentId == attribute.Attribute.ElementId).ToList();

                            if (attributeValues.Count == 0)
                            {
                                continue;
                            }

                            // Only values whose ParentId is this main component are removed.
                            // Values the same attribute row holds under other main components are
                            // kept.
                            var currentUserComponent = hrComponentUser.FirstOrDefault(c => c.HrComponentModelId == attribute.AttributeId && c.ApplicationUserId == user.Id);
                            if (currentUserComponent != null)
                            {
                                var valuesToRemove = currentUserComponent.Values.Where(c => c.ParentId == companyComponent.Id).ToList();
                                foreach (var value in valuesToRemove)
                                {
                                    value.VirtualValues.Clear();
                                    currentUserComponent.Values.Remove(value);
                                }
                            }

                            // An attribute row created earlier in this call is looked up in
                            // addedHrComponentUser. newEntry marks that it is already queued, so
                            // it is not queued twice.
                            var newEntry = false;
                            if (currentUserComponent == null)
                            {
                                currentUserComponent = addedHrComponentUser.FirstOrDefault(c => c.ApplicationUserId == user.Id && c.HrComponentModelId == attribute.AttributeId);
                                if (currentUserComponent == null)
                                {
                                    currentUserComponent = new HrComponentUser { ApplicationUserId = user.Id, HrComponentModel = attribute.Attribute, HrComponentModelId = attribute.Attribute.Id };
                                }
                                else
                                {
                                    newEntry = true;
                                }
                            }

                            // Each new value gets an import domain event carrying its component
                            // row.
                            foreach (var value in AddValuesToTheUserComponent(attributeValues, currentUserComponent, hrComponentsOfFoundedUsers))
                            {
                                addedHrComponentUserValue.Add(value);
                                value.AddDomainEvent(new HrComponentValueUpdatedEvent(currentUserComponent, value, UserApplicationHrValueCommandType.Import));
                            }

                            if (currentUserComponent.Id == 0 && !newEntry)
                            {
                                addedHrComponentUser.Add(currentUserComponent);
                            }
                        }
                    }
                    else
                    {
                        // Non-attribute components are matched on their own element id, and every
                        // existing value of the row is removed, so the ERP rows fully replace it.
                        var values = valuesForUser.Where(c => c.HRComponentId == companyComponent.ElementId).ToList();
                        if (values.Count == 0)
                        {
                            continue;
                        }
                        SetGuids(values, erpUserId);
                        var currentUserComponent = hrComponentUser.FirstOrDefault(c => c.HrComponentModelId == companyComponent.Id && c.ApplicationUserId == user.Id);
                        if (currentUserComponent != null)
                        {
                            var valuesToRemove = currentUserComponent.Values.ToList();
                            for (var i = 0; i < valuesToRemove.Count; i++)
                            {
                                currentUserComponent.Values.Remove(valuesToRemove[i]);
                            }
                        }

                        if (values.Count == 0)
                        {
                            continue;
                        }
                        // A new row is also added to the user's local list, so later ERP batches
                        // for this user find and replace it instead of creating another.
                        if (currentUserComponent == null)
                        {
                            currentUserComponent = new HrComponentUser { ApplicationUserId = user.Id, HrComponentModel = companyComponent, HrComponentModelId = companyComponent.Id };

                            hrComponentUser.Add(currentUserComponent);
                        }

                        foreach (var value in AddValuesToTheUserComponent(values, currentUserComponent, hrComponentsOfFoundedUsers))
                        {
                            addedHrComponentUserValue.Add(value);
                            value.AddDomainEvent(new HrComponentValueUpdatedEvent(currentUserComponent, value, UserApplicationHrValueCommandType.Import));
                        }

                        // A row with Id 0 is not yet stored and is queued for insertion. The same
                        // object can be queued again from a later batch, which the DistinctBy
                        // below handles.
                        if (currentUserComponent.Id == 0)
                        {
                            addedHrComponentUser.Add(currentUserComponent);
                        }
                    }
                    // Reached for attribute components even when no attribute had values. With
                    // several batches, the last batch processed for the last user wins.
                    if (companyComponent.HrComponentContact != null && updateLastUpdateField)
                    {
                        companyComponent.HrComponentContact.LastSynchronization = component.LastSynchronizationTime;
                    }
                }
            }
        }

        // Duplicates by user and component model are dropped before adding, so each pair is
        // inserted once per save.
        if (addedHrComponentUser.Count > 0)
            _context.AddRange(addedHrComponentUser.DistinctBy(x => new { x.ApplicationUserId, x.HrComponentModelId }));

        if (addedHrComponentUserValue.Count > 0)
            _context.AddRange(addedHrComponentUserValue);

        // Removed values, new rows, new values and new dictionary entries are all written in this
        // one save.
        try
        {
            await _context.SaveChangesAsync();
        }
        catch (UniqueConstraintException ex)
        {
            _logger.LogError(ex, "Unique constraint violation while saving HR component user data for company {CompanyId}", companyId);

            // Log the specific data that's causing the conflict
            if (addedHrComponentUser.Count > 0)
            {
                _logger.LogError("Attempted to add {Count} HrComponentUser relationships", addedHrComponentUser.Count);
                // Groups the queued rows before DistinctBy to show which user and component pairs
                // were queued more than once.
                var duplicateRelationships = addedHrComponentUser
                    .GroupBy(x => new { x.ApplicationUserId, x.HrComponentModelId })
                    .Where(g => g.Count() > 1)
                    .ToList();

                if (duplicateRelationships.Any())
                {
                    _logger.LogError("Found {Count} duplicate HrComponentUser relationships in addedHrComponentUser:", duplicateRelationships.Count);
                    foreach (var dup in duplicateRelationships)
                    {
                        _logger.LogError("- UserId: {UserId}, ComponentId: {ComponentId} appears {Count} times",
                            dup.Key.ApplicationUserId, dup.Key.HrComponentModelId, dup.Count());
                    }
                }

                var processedComponents = addedHrComponentUser
                    .Select(x => new { UserId = x.ApplicationUserId, ComponentId = x.HrComponentModelId })
                    .ToList();

                var deduplicatedComponents = processedComponents
                    .GroupBy(x => new { x.UserId, x.ComponentId })
                    .Select(g => g.First())
                    .ToList();

                _logger.LogError("Processing {TotalCount} components, {UniqueCount} unique",
                    processedComponents.Count, deduplicatedComponents.Count);

                var conflictUserIds = deduplicatedComponents.Select(x => x.UserId).Distinct().ToList();
                var conflictComponentIds = deduplicatedComponents.Select(x => x.ComponentId).Distinct().ToList();

                // Check what's already in the database that might be causing the conflict
                var existingComponents = await _context.HrComponentUser
                    .Where(x => x.HrComponentModel.CompanyId == companyId &&
                               conflictUserIds.Contains(x.ApplicationUserId) &&
                               conflictComponentIds.Contains(x.HrComponentModelId))
                    .Include(x => x.HrComponentModel)
                    .ToListAsync();

                if (existingComponents.Any())
                {
                    _logger.LogError("Found {Count} existing HrComponentUser relationships that conflict:", existingComponents.Count);
                    foreach (var existing in existingComponents)
                    {
                        _logger.LogError("- Existing: UserId: {UserId}, ComponentId: {ComponentId}, ComponentName: {ComponentName}",
                            existing.ApplicationUserId, existing.HrComponentModelId, existing.HrComponentModel?.Name ?? "NULL");
                    }
                }
            }

            var deduplicateddComponents = addedHrComponentUser
                .DistinctBy(x => new { x.ApplicationUserId, x.HrComponentModelId })
                .ToList();
            _logger.LogError("DistinctBy operation: Original count: {OriginalCount}, Distinct count: {DistinctCount}",
                addedHrComponentUser.Count, deduplicateddComponents.Count);

            _logger.LogError("UniqueConstraintException details: {Message}", ex.Message);
            if (ex.InnerException != null)
            {
                _logger.LogError("Inner exception: {InnerMessage}", ex.InnerException.Message);
            }
            // Rethrows with the original stack; the save is not retried.
            throw;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Error while saving imported hr data from erp");
            throw;
        }

        return ids;
    }

    /// <summary>
    /// Builds one value entity per ERP row, linked to userComponent. Dictionary-typed models
    /// receive their text as dictionary entries instead of plain values. The caller owns adding the
    /// returned values to the context.
    /// </summary>
    private List<HrComponentUserValue> AddValuesToTheUserComponent(IEnumerable<ErpValue> values, HrComponentUser userComponent, in List<HrComponentModel> components)
    {
        // A Slownik model without a dictionary gets one named after the model before any values
        // are linked.
        if (userComponent.HrComponentModel.ValueType == ComponentValueType.Slownik && userComponent.HrComponentModel.HrComponentDictionary == null)
        {
            userComponent.HrComponentModel.HrComponentDictionary = new HrComponentDictionary(userComponent.HrComponentModel.Name);
        }
        List<HrComponentUserValue> hrComponentUserValues = new();
        Dictionary<int, int?> MainComponentElementId_ElementId = new Dictionary<int, int?>();

        foreach (var component in values)
        {
            DateTime? startDate = null;
            DateTime? finishDate = null;

            // Start dates in or before year 1900 and finish dates in or after year 2050 are stored
            // as null. For example, a finish date in year 2099 becomes an open end.
            if (component.Startdate != null && component.Startdate.Value.Year > 1900)
            {
                startDate = component.Startdate;
            }

            if (component.FinishDate.HasValue && component.FinishDate.Value.Year < 2050)
            {
                finishDate = component.FinishDate;
            }

            // An unparseable ValueIndex is stored as 0.
            bool hasValueIndex = int.TryParse(component.ValueIndex, out var value);

            int? parentId = null;
            // Maps the main component's ElementId to that model's database Id as the value's
            // ParentId. Lookups are memoised per call, including misses, which stay null.
            if (component.HRMainComponentId is not null)
            {
                var key = component.HRMainComponentId.Value;
                int? valueToFind;
                if (MainComponentElementId_ElementId.TryGetValue(key, out valueToFind))
                {
                    parentId = valueToFind;
                }
                else
                {
                    var currentId = components.FirstOrDefault(x => x.ElementId == key)?.Id;
                    parentId = currentId;
                    MainComponentElementId_ElementId.Add(key, components.FirstOrDefault(x => x.ElementId == key)?.Id);
                }
            }

            // An unparseable DataIndex leaves iterNumber at 0, which is stored.
            int.TryParse(component.DataIndex, out var iterNumber);
            var currentValue = new HrComponentUserValue
            {
                DataIndex = iterNumber,
                EndDate = finishDate,
                StartDate = startDate,
                Value = component.Value.TryTrim(),
                R2MedicalExamId = component.R2MedicalExamId,
                R2Id = component.R2Id,
                ParentId = parentId,
                Guid = component.Guid,
                ValueIndex = hasValueIndex ? value : 0,
                HrComponentUser = userComponent
            };
            // Dictionary values are matched case-insensitively against the TryTrim result. New
            // texts are appended to the model's dictionary, so later rows in this call reuse them.
            // The value's own text is then cleared, so the text is held only by the dictionary
            // entry.
            if (userComponent.HrComponentModel.ValueType == ComponentValueType.Slownik && !string.IsNullOrWhiteSpace(component.Value))
            {
                var existiongDictionaryValue = userComponent.HrComponentModel.HrComponentDictionary.Values.FirstOrDefault(c => string.Equals(c.Value, component.Value.TryTrim(), StringComparison.InvariantCultureIgnoreCase));
                if (existiongDictionaryValue == null)
                {
                    var newDictionaryValue = new HrComponentDictionaryValue { Value = component.Value.TryTrim() };
                    userComponent.HrComponentModel.HrComponentDictionary.Values.Add(newDictionaryValue);
                    currentValue.HrComponentDictionaryValue = newDictionaryValue;
                }
                else
                {
                    currentValue.HrComponentDictionaryValue = existiongDictionaryValue;
                }
                currentValue.Value = null;
            }

            hrComponentUserValues.Add(currentValue);
        }

        return hrComponentUserValues;
    }
}
