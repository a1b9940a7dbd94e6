/*
 * Finds accepted user applications for one company whose ERP send failed with a same-period
 * overlap error, and merges each into a matching application that was already sent. Candidates
 * come from the user application cache, and the records to change are then loaded through the
 * database context inside one transaction. For each match, acceptance history the sent record
 * lacks is copied to it, and the failed record is rejected with an entry credited to the
 * "importer" user. Changes are saved only when at least one pair was merged. Any error rolls the
 * transaction back and Process turns it into a failure result.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Application.Abstractions;
using Application.Core.Service.Interceptors;
using Application.Core.Service.Interceptors.Interfaces;
using Domain;
using Domain.UserApplications;
using Application.Core.Solid.Cache;
using Application.Core.Repositories.Calendar;

namespace Infrastructure.ErpSynchronization.Post;

internal sealed class UserApplicationErpDuplicatesHandler : IPostSyncHandler
{
    private ILogger<UserApplicationErpDuplicatesHandler> _logger;
    private IAppDbContext _context;
    private IUnitOfWork _unitOfWork;
    /// <summary>
    /// Read twice to select candidates. Its items are only used for ids and matching fields; the
    /// records that get edited are loaded separately from _context.
    /// </summary>
    private ICacheService<Domain.UserApplication, UserApplicationCacheModel> _userApplicationCache;

        public UserApplicationErpDuplicatesHandler(ILogger<UserApplicationErpDuplicatesHandler>  logger,
            IAppDbContext context,
            IUnitOfWork unitOfWork,
            ICacheService<Domain.UserApplication, UserApplicationCacheModel> userApplicationCache)
        {
            _logger = logger;
            _context = context;
            _unitOfWork = unitOfWork;
            _userApplicationCache = userApplicationCache;
        }

    public string HandlerName => "User Application ERP Duplicates Handler";

    /// <summary>
    /// Returns a success result carrying the count of merged pairs. It never throws, because every
    /// exception from the merge, including the empty id and missing importer checks, becomes a
    /// Failure carrying the exception message.
    /// </summary>
    public async Task<SyncHandlerResult> Process(Guid companyId)
    {
        try
        {
            _logger.LogInformation("Starting application processing for company {CompanyId}", companyId);
            
            var fixedDuplicates = await FindAndMergeDuplicateApplications(companyId);

            var result = $"Application processing completed. Duplicates fixed: {fixedDuplicates}";
            _logger.LogInformation(result);

            return SyncHandlerResult.PostSyncSuccess(result);
        }
        catch (Exception ex)
        {
            var errorMessage = $"Error during application processing for company {companyId}: {ex.Message}";
            _logger.LogError(ex, "Error during application processing for company {CompanyId}", companyId);
            
            return SyncHandlerResult.Failure(errorMessage);
        }
    }

    private async Task<int> FindAndMergeDuplicateApplications(Guid companyId)
    {
        // Guid.Empty is refused before a transaction is opened, so nothing needs rolling back on
        // this path.
        if (companyId == Guid.Empty)
        {
            _logger.LogError("Invalid company ID provided: {CompanyId}", companyId);
            throw new ArgumentException("Company ID cannot be empty", nameof(companyId));
        }

        int duplicatesFixed = 0;
        // Taken once and passed to CompleteAsync. The LastModified values below read the clock
        // again at each assignment.
        var today = DateTime.Now;

        // Every read and write below shares this transaction. The early returns commit it, and the
        // catch rolls it back.
        using var transaction = await _context.Database.BeginTransactionAsync();
        try
        {
        // The importer user's Id authors the rejection history entry. If that user is missing, the
        // run aborts before anything is modified.
        var importerUser = await _context.Users.FirstOrDefaultAsync(c => c.UserName == "importer");
        if (importerUser == null)
        {
            _logger.LogError("Importer user not found with username: {ImporterUserName}", "importer");
            throw new InvalidOperationException("Importer user not found: importer");
        }


            // Dates are cut to the day, so records that differ only in time of day still compare
            // equal when pairs are matched below.
            var erpErrorApplications = _userApplicationCache.GetCache()
                .Where(ua => ua.CompanyId == companyId &&
                                    ua.Status == Domain.Enums.ApplicationStatus.Zaakceptowany &&
                                    ua.ErpStatus == Domain.Common.ErpStatus.BladWyslania &&
                                    !string.IsNullOrEmpty(ua.ErpError) &&
                                    ua.ErpError.Contains("nie może występować w tym samym czasie"))
                    .Select(ua => new
                    {
                        ua.Id,
                        ua.OwnerId,
                        ua.ApplicationId,
                        StartDate = ua.StartDate.Date,
                        EndDate = ua.EndDate.Date
                    })
                .ToList();

        if (!erpErrorApplications.Any())
        {
            _logger.LogInformation("No applications with ERP errors found for company {CompanyId}", companyId);
                // Nothing was changed, so committing here only closes the transaction.
                await transaction.CommitAsync();
            return 0;
        }

        // These four sets are a coarse prefilter applied field by field, so the filter can admit
        // mixed combinations. With error A (owner 1, 1–2 Mar) and error B (owner 2, 5–6 Mar), a
        // sent record for owner 1 dated 5–6 Mar passes; the exact match inside the loop then
        // rejects it.
        var errorOwnerIds = erpErrorApplications.Select(ea => ea.OwnerId).Distinct().ToHashSet();
        var errorApplicationDefIds = erpErrorApplications.Select(ea => ea.ApplicationId).Distinct().ToHashSet();
        var errorStartDates = erpErrorApplications.Select(ea => ea.StartDate).Distinct().ToHashSet();
        var errorEndDates = erpErrorApplications.Select(ea => ea.EndDate).Distinct().ToHashSet();
        
        // The error query required the BladWyslania status, and this one requires Wyslany, so the
        // two candidate lists never share a record.
        var relevantCachedUserApplications = _userApplicationCache.GetCache()
                .Where(ua => ua.CompanyId == companyId &&
                                    ua.Status == Domain.Enums.ApplicationStatus.Zaakceptowany &&
                                    ua.ErpStatus == Domain.Common.ErpStatus.Wyslany &&
                                    errorOwnerIds.Contains(ua.OwnerId) &&
                                    errorApplicationDefIds.Contains(ua.ApplicationId) &&
                                    errorStartDates.Contains(ua.StartDate.Date) &&
                                    errorEndDates.Contains(ua.EndDate.Date));

        // Materialized once, so the loop searches an in-memory list instead of re-running the
        // cache query for each error record.
        var potentialErpDuplicates = relevantCachedUserApplications.Select(ua => new
        {
            Id = ua.Id,
            ua.OwnerId,
            ua.ApplicationId,
            StartDate = ua.StartDate.Date,
            EndDate = ua.EndDate.Date
        }).ToList();


        if (!potentialErpDuplicates.Any())
        {
            _logger.LogInformation("No potential duplicates found for company {CompanyId}. Skipping processing.", companyId);
            await transaction.CommitAsync();
            return 0;
        }

        _logger.LogInformation("Found {Count} potential duplicates for processing", potentialErpDuplicates.Count);

            foreach (var errorApplication in erpErrorApplications)
            {
                   
            _logger.LogInformation("Processing application with error: {ApplicationId}, Owner: {OwnerId}, Dates: {StartDate}-{EndDate}",
                errorApplication.Id, errorApplication.OwnerId, errorApplication.StartDate, errorApplication.EndDate);

            // All five fields must match exactly, and the first hit wins. Two error records with
            // the same data can both merge into the same sent record.
            var duplicateFromErp = potentialErpDuplicates.FirstOrDefault(ua => 
                ua.Id != errorApplication.Id && 
                ua.OwnerId == errorApplication.OwnerId &&
                ua.ApplicationId == errorApplication.ApplicationId &&
                ua.StartDate == errorApplication.StartDate &&
                ua.EndDate == errorApplication.EndDate);

            if (duplicateFromErp != null)
            {
                _logger.LogInformation("Found duplicate from ERP: {DuplicateId} for error application: {ErrorId}",
                    duplicateFromErp.Id, errorApplication.Id);

                    // Loaded with Acceptances from the context so the edits below are tracked for
                    // saving. A record removed since the cache was filled comes back null and is
                    // skipped without counting.
                    var errorUserApplication = await _context.UserApplications
                    .Include(ua => ua.Acceptances)
                    .FirstOrDefaultAsync(ua => ua.Id == errorApplication.Id);

                    var duplicateUserApplication = await _context.UserApplications
                        .Include(ua => ua.Acceptances)
                        .FirstOrDefaultAsync(ua => ua.Id == duplicateFromErp.Id);


                if (errorUserApplication == null)
                {
                    _logger.LogWarning("Error application {ErrorId} no longer exists, skipping", errorApplication.Id);
                    continue;
                }

                if (duplicateUserApplication == null)
                {
                    _logger.LogWarning("Duplicate application {DuplicateId} no longer exists, skipping", duplicateFromErp.Id);
                    continue;
                }

                // An entry counts as present when UserId, DateTime and Status all match; Note,
                // RoleId and FromEmail are copied but not compared. Example: an error entry (user
                // 5, 10:00, Zaakceptowany) is skipped if the duplicate already holds one with the
                // same three values.
                foreach (var acceptance in errorUserApplication.Acceptances)
                {
                    if (!duplicateUserApplication.Acceptances.Any(a =>
                        a.UserId == acceptance.UserId &&
                            a.DateTime == acceptance.DateTime &&
                            a.Status == acceptance.Status))
                    {
                        duplicateUserApplication.Acceptances.Add(new AcceptanceHistory
                        {
                            DateTime = acceptance.DateTime,
                            UserId = acceptance.UserId,
                            Status = acceptance.Status,
                            Note = acceptance.Note,
                            RoleId = acceptance.RoleId,
                            FromEmail = acceptance.FromEmail,
                            ApplicationId = duplicateUserApplication.Id
                        });

                        _logger.LogInformation("Merged acceptance history from {ErrorId} to {DuplicateId}",
                            errorUserApplication.Id, duplicateUserApplication.Id);
                    }
                }

                // Moving the record out of Zaakceptowany and BladWyslania keeps the first query
                // from selecting it again on a later run.
                errorUserApplication.Status = Domain.Enums.ApplicationStatus.Odrzucony;
                errorUserApplication.ErpStatus = Domain.Common.ErpStatus.Brak;
                errorUserApplication.LastModified = DateTime.Now;

                // The duplicate's LastModified is updated even when no acceptance entry was copied
                // to it.
                duplicateUserApplication.LastModified = DateTime.Now;

                // Added after the copy loop, so this rejection entry is not copied to the
                // duplicate, and the collection is not modified while the loop enumerates it.
                errorUserApplication.Acceptances.Add(new AcceptanceHistory
                {
                    DateTime = DateTime.Now,
                    UserId = importerUser.Id,
                    Status = Domain.Enums.ApplicationStatus.Odrzucony,
                    Note = "Wniosek został automatycznie anulowany z powodu wykrycia duplikatu dla tego samego okresu i użytkownika.",
                    ApplicationId = errorUserApplication.Id
                });

                _logger.LogInformation("Rejected error application: {ErrorId}, set status to Anulowany and ErpStatus to Brak",
                    errorUserApplication.Id);

                duplicatesFixed++;
            }
            else
            {
                _logger.LogInformation("No duplicate found for error application: {ErrorId}", errorApplication.Id);
            }
        }

        // When no pair was merged, nothing is saved, but the transaction is still committed below.
        if (duplicatesFixed > 0)
        {
            await _unitOfWork.CompleteAsync(today, CacheType.UserApplication);
            _logger.LogInformation("Saved changes to database. Total duplicates fixed: {DuplicatesFixed}", duplicatesFixed);
        }

        await transaction.CommitAsync();
        _logger.LogInformation("Transaction committed successfully. Total duplicates fixed: {DuplicatesFixed}", duplicatesFixed);
        
        return duplicatesFixed;
        }
        catch (Exception ex)
        {
            // Rollback discards every edit and copied history entry from this run. The rethrow
            // sends the exception on to Process, which reports it as a failure.
            _logger.LogError(ex, "Error occurred during duplicate processing for company {CompanyId}. Rolling back transaction.", companyId);
            await transaction.RollbackAsync();
            throw;
        }
    }


}
