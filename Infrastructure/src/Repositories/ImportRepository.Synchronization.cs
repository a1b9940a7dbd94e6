/*
 * Runs one ERP synchronization for a company. It first resolves the acting user and logs a start
 * entry. It then imports users and groups, schedules, applications and HR values in that fixed
 * order, each only when the company's WillImport check for the region allows it. Every failing
 * step writes an error entry and returns false at once, so later steps never run. Only a full pass
 * writes the success stop entry. Exceptions from any step are caught, logged with the company id,
 * and recorded with their message.
 */
using Application.CaApplication.Imports.Dto;
using Application.Core.Repositories;
using Application.DomainExtensions;
using Domain;
using Domain.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Repositories;

internal sealed partial class ImportRepository
{
    /// <summary>
    /// Imports from the ERP the parts of the region that the company does not skip: users and
    /// groups, schedules, applications and HR values, in that order. A failed part ends the run
    /// with false; the run is logged from its begin to its end.
    /// </summary>
    private async Task<bool> ProcessSynchronization(string companyId, string? currentUserId, SynchronizationRegion region, string sourceLanguage)
    {
        var company = await _companyRepository.FindByIdAsync(companyId, false);
        // An unknown company returns false before anything is logged, so no start or error entry
        // exists for it.
        if (company is null)
            return false;

        // A blank or missing user id falls back to the importer account, so every log entry below
        // has a user.
        if (string.IsNullOrWhiteSpace(currentUserId))
            currentUserId = await _repository.User.GetImporterId();

        await _sepLogger.Information(currentUserId, company.Id, OperationType.Start, "The_synchronization_has_started");
        _logger.LogInformation("Synchronization of company {CompanyId}, region {Region}, source language {Language}", company.Id, region, sourceLanguage);

        try
        {
            if (company.WillImportUsers(region))
            {
                // Only the names of roles that belong to this company are sent with the model
                // request.
                var roles = await _context.ApplicationRoles.Where(r => r.CompanyId == company.Id).Select(r => r.Name).ToListAsync();
                var model = await _erp.GetSynchronizationModel(company, roles);
                if (model.Failed)
                {
                    await _sepLogger.ErrorSynchronization(currentUserId, company.Id, model.FirstError);
                    return false;
                }

                // This may be null when the id matches no user; it is passed on as it is.
                var currentUser = await _context.Users.FirstOrDefaultAsync(u => u.Id == currentUserId);
                if (!await _companyRepository.Synchronization(model.Value, company, currentUser, _hub))
                {
                    await _sepLogger.ErrorSynchronization(currentUserId, company.Id, "Synchronization_error");
                    return false;
                }
            }

            // The schedule import returns no result, so only an exception can stop the run at this
            // step.
            if (company.WillImportSchedules(region))
                await _calendarRepository.ImportDefinitions(company.Id);

            if (company.WillImportApplications(region) && !await _applicationRepository.ImportApplications(company))
            {
                await _sepLogger.ErrorSynchronization(currentUserId, company.Id, "Synchronization_error");
                return false;
            }

            // Only changed HR values are reloaded here.
            if (company.WillImportHrData(region) && !await ImportHrValues(companyId, currentUserId, ReloadType.ChangesOnly))
            {
                await _sepLogger.ErrorSynchronization(currentUserId, company.Id, "Synchronization_error");
                return false;
            }

            await _sepLogger.StopSynchronization(currentUserId, company.Id, ImportStatus.Success);
            return true;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Synchronization of company {CompanyId} failed", company.Id);
            await _sepLogger.ErrorSynchronization(currentUserId, company.Id, e.Message);
            return false;
        }
    }
}
