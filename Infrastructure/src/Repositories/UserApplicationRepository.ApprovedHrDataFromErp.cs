/*
 * Sends a company's HR items to the ERP: it selects items in the settlement module that are
 * accepted or in progress and have ErpStatus.OczekiwanieNaWysylke. It groups them by application
 * and then by user, builds HRData records and posts one batch per application. Items whose user
 * has no foreign id are marked Brak, and items the ERP confirms are marked Wyslany. All status
 * changes are saved in one call at the end, and then the settlement HR item cache is reloaded.
 */
using System.Linq.Expressions;
using Application.Core;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Data.Helpers;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Hr;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    public async Task GetApprovedHrDataFromErp(Guid companyId)
    {
        var hrItems = await _context.UserApplicationHrItems.Where(item => item.SettlementModule && (item.Status == UserApplicationHrItemStatus.Accepted || item.Status == UserApplicationHrItemStatus.InProgress) && item.ErpStatus == ErpStatus.OczekiwanieNaWysylke)
            .Where(c => c.CompanyId == companyId)
            .ToListAsync();
        var header = hrItems.Select(c => c.UserApplicationId).Distinct().ToList();
        if (hrItems.Count == 0)
            return;
        // The header holds one entry per application, so an application with several
        // items is processed and posted once.
        foreach (int userApplicationId in header)
        {
            var itemsToChange = hrItems.Where(c => c.UserApplicationId == userApplicationId).ToList();
            var userApplication = _userApplicationCache.Find(userApplicationId);
            var application = _applicationCache.Find(userApplication.ApplicationId);
            // Applications of another HR item type or without items are skipped, and the loop
            // goes on with the next one.
            if (application.ApplicationHrItemType != ApplicationHrItemType.Each || application.HrItems.Count == 0)
                continue;
            // These are never reassigned, so every record gets an empty related name and a related
            // id of 0.
            int elementRelId = 0; HrComponentModel? elementRel = null;
            // Only the application's first HR item picks the component, and its name is shared by
            // every record in this application.
            int elementId = application.HrItems.First().HrComponentId;
            var element = await _context.HrComponents.Include(c => c.Parents).ThenInclude(c => c.GroupedElement)
                .Include(c => c.Attributes)
                .AsSplitQuery().Include(c => c.Attributes).FirstAsync(c => c.Id == elementId);
            List<HRData> dataToErp = new();
            foreach (string userId in itemsToChange.Select(c => c.UserId).Distinct())
            {
                var userItems = itemsToChange.Where(c => c.UserId == userId).ToList();
                // Null when the user is not cached or has no foreign id entry for this company.
                int? foreignId = _cache.Find(userId)?.ForeignIds?.FirstOrDefault(c => c.CompanyId == companyId)?.ForeignId;
                if (foreignId == null)
                {
                    // These items are left out of the batch, and their Brak status is stored by
                    // the final save.
                    userItems.ForEach(item => item.ErpStatus = ErpStatus.Brak);
                    continue;
                }

                // Items with a blank value keep their current status and are not sent.
                foreach (var foundedItem in userItems.Where(foundedItem => !string.IsNullOrWhiteSpace(foundedItem.Value)))
                {
                    var attrId = foundedItem.Id;
                    // The item id goes out as the record id, which is how replies find the item
                    // again; the dates are cut to midnight of their day.
                    var hrData = new HRData(attrId, (int)foreignId, userApplication.StartDate.Date, userApplication.EndDate.Date, "0",
                        element.Name, elementRel?.Name ?? string.Empty, elementRelId, HrDataOperationType.None);
                    dataToErp.Add(hrData);
                }
            }

            var company = await _context.Companies.FirstAsync(c => c.Id == companyId);
            // The batch is posted even when it is empty, for example when no user had a foreign
            // id.
            var result = await _erp.PostErpValue(company, dataToErp);
            if (result != null)
                foreach (var value in result)
                {
                    // Replies are matched back by item id; an unmatched reply throws except for
                    // Lorvomex integrators.
                    var hrItem = hrItems.FirstOrDefault(c => c.Id == value.LanreRexId);
                    if (hrItem == null)
                    {
                        // An exception here ends the method before the save, so none of this
                        // call's status changes are stored.
                        if(company.IntegratorType != IntegratorType.Lorvomex) throw new Exception("HrItem is null");
                    }

                    else if (value.Status)
                        hrItem.ErpStatus = ErpStatus.Wyslany;
                }
        }

        // Replies with a false Status leave the item unchanged.
        await _context.SaveChangesAsync();

        // Runs after the save so the reload follows the stored statuses.
        await SettlementHrItemCache.Load(_context, true);
    }
}
