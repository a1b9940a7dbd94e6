/*
 * Closes the user applications tied to the given work-time records. Matching applications come
 * from the in-memory cache, excluding rejected ones and those with ErpStatus PobranyZErp. Each is
 * sent to a type-specific validator chosen by comparing its ApplicationId with the company's
 * configured ids. When no validator returns true, the application is flagged for deletion if still
 * new, or rejected otherwise. Flagged entries are then deleted and modified entries updated
 * through the shared context.
 */
#nullable enable
using Application.Core.Repositories.Calendar;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;
using UserApplicationCacheModel = Application.Core.Repositories.Calendar.UserApplicationCacheModel;

namespace Infrastructure.Repositories;

internal sealed partial class WorkTimeRepository : IWorkTimeRepository
{
    public async Task CloseUserApplicationsOnWorkTime(Guid companyId, List<int> workTimeIds, string? rejectedText)
    {
        // Taken before any change so that the closing UpdateEntityRange writes back only
        // applications modified during this call. Moving it below the loop would drop those updates.
        var modifiedDate = DateTime.Now;

        // A null text falls back to this fixed default rejection message.
        rejectedText ??= "Wniosek anulowany w związku z przeliczeniem RCP po zmianie harmonogramu";

        // Only the application type ids are projected; config is null when the company has no
        // configuration, and then the type validators are skipped.
        var config = await _context.WorkTimeConfigurations
            .Select(c => new
            {
                c.CompanyId,
                c.AcceptanceApplicationId,
                c.PrivateExitApplicationId,
                c.LatenessApplicationId,
                c.OvertimeApplicationId,
                c.EarlyExitApplicationId,
                c.AbsenceApplicationId
            })
            .FirstOrDefaultAsync(c => c.CompanyId == companyId);

        // ToList fixes the set up front; without it the later Where calls would re-run this query
        // and drop applications rejected in the loop, so those rejections would never be saved.
        var applications = _cacheManager.UserApplicationCache.GetCache()
            .Where(c => c.WorkTimeId.HasValue)
            .Where(c => workTimeIds.Contains(c.WorkTimeId!.Value))
            .Where(c => !c.Rejected())
            .Where(c => c.ErpStatus != ErpStatus.PobranyZErp) // if erp status is odebrany (4) then the application got into Subiekt GT and should not be closed or cancelled
            .ToList();

        foreach (var application in applications)
        {
            var delete = false;

            if (config is not null)
            {
                // These are independent ifs, so when several configured ids equal the same
                // ApplicationId, the last matching validator's result decides delete.
                if (config.AcceptanceApplicationId == application.ApplicationId)
                {
                    delete = await ValidatedAcceptanceApplication(application);
                }

                if (config.LatenessApplicationId == application.ApplicationId)
                {
                    delete = await ValidatedLatenessApplication(application);
                }

                if (config.OvertimeApplicationId == application.ApplicationId)
                {
                    delete = await ValidatedOvertimeApplication(application);
                }

                if (config.PrivateExitApplicationId == application.ApplicationId)
                {
                    delete = await ValidatedPrivateExitApplication(application);
                }
            }

            // if early exit or absence was deleted in ValidatedAcceptanceApplication
            // no need to do anything else
            if (config?.EarlyExitApplicationId == application.ApplicationId ||
                config?.AbsenceApplicationId == application.ApplicationId)
            {
                continue;
            }

            // A true result from a validator skips this fallback; otherwise a new application is
            // only flagged, while any other status is rejected.
            if (delete is false)
            {
                if (application.Status == ApplicationStatus.Nowy)
                {
                    application.ToDelete = true;
                }
                else
                {
                    application.Reject(rejectedText, false);
                }
            }
        }

        _cacheManager.UserApplicationCache.DeleteEntityRange(applications.Where(c => c.ToDelete), _context);
        // The update set is chosen by LastModified, not by the loop's decisions, so any
        // application modified during this call is written back.
        _cacheManager.UserApplicationCache.UpdateEntityRange(applications.Where(c => c.LastModified >= modifiedDate), _context);
    }
}
