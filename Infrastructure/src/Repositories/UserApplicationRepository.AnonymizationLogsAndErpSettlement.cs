/*
 * Reads a company's email activity log and posts pending settlement HR items to the ERP.
 * GetAnonymizationLogsAsync lists the log entries newest first as resources. PostErpSettlement
 * loads the accepted settlement items whose ERP status is still Brak and groups them by
 * application, then by user. For each qualifying application it builds HRData records from the
 * caches and the application's first HR component, sends them in one call, and writes the returned
 * per-item statuses back onto the tracked entities. All changes are saved once at the end, and the
 * settlement item cache is then reloaded.
 */
using Domain.Common;
using System.Linq.Expressions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Models;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Domain;
using Domain.Abstractions;
using Domain.Enums;
using Domain.Hr;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;
using Persistence;
using Company = Domain.Company;
using File = Domain.File;

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    public async Task<List<ApplicationEmailQueueResource>> GetAnonymizationLogsAsync(Guid companyId)
    {
        // The filter reaches the company through the navigation chain, and the projection loads
        // only the columns the resource needs.
        var emails = await _context.ApplicationEmailActivity
            .Where(x => x.Application.Application.Category.CompanyId == companyId)
            .OrderByDescending(c => c.CreatedDate)
            .Select(c => new
            {
                c.CreatedDate,
                c.Id,
                c.WasSendTo,
                c.Body,
                c.WasSendDate,
                c.Type,
                ApplicationName = c.Application.Application.Name
            })
            .ToListAsync();

        // Mapping to the resource runs in memory, after the query has finished.
        return emails.Select(c => new ApplicationEmailQueueResource()
        {
            Id = c.Id,
            To = c.WasSendTo,
            Created = c.CreatedDate,
            Body = c.Body,
            SentDate = c.WasSendDate,
            Type = c.Type,
            ApplicationName = c.ApplicationName
        }).ToList();
    }

    public async Task PostErpSettlement(Guid companyId)
    {
        // These entities are tracked, so every status change below is persisted by the single
        // SaveChangesAsync at the end.
        var userApplicationHrItems = await _context.UserApplicationHrItems.Where(item => item.SettlementModule == true && item.Status == UserApplicationHrItemStatus.Accepted
                                                                                                                       && item.ErpStatus == ErpStatus.Brak).Where(c => c.CompanyId == companyId).ToListAsync();
        // With nothing pending, the method returns without saving or reloading the cache.
        if (userApplicationHrItems.Count == 0)
        {
            return;
        }

        // One id is taken per application, so the items of an application are posted once.
        var uaIds = userApplicationHrItems.Select(c => c.UserApplicationId).Distinct().ToList();
        foreach (var userApplicationId in uaIds)
        {
            var relatedItems = userApplicationHrItems.Where(c => c.UserApplicationId == userApplicationId).ToList();
            var userApplication = _userApplicationCache.Find(userApplicationId);
            var application = _applicationCache.Find(userApplication.ApplicationId);
            if (application.ApplicationHrItemType != ApplicationHrItemType.IndependentAu || application.HrItems.Count == 0)
            {
                // This skips only this application; the others are still handled and saved.
                continue;
            }

            // This value stays 0 and is passed into every HRData record.
            var settingsForm = 0;
            var hrDataToSend = new List<HRData>();
            // Only the first HR item's component is used, and its name labels every record sent
            // for this application.
            var elementId = application.HrItems.First().HrComponentId;
            var element = await _context.HrComponents
                .Include(c => c.Parents)
                .ThenInclude(c => c.GroupedElement)
                .ThenInclude(c => c.Attributes)
                .Include(c => c.Attributes)
                .AsSplitQuery()
                .FirstAsync(c => c.Id == elementId);

            var userIds = relatedItems.Select(c => c.UserId).Distinct();

            foreach (var userId in userIds)
            {
                var userItems = relatedItems.Where(c => c.UserId == userId).ToList();
                var user = _cache.Find(userId);
                var schedulerId = user?.ForeignIds?.FirstOrDefault(c => c.ForeignIdType == ForeignIdType.SchedulerEmployee)?.ForeignId;
                // Users without a scheduler employee foreign id get all their items marked
                // BladWyslania, and none of those items are sent.
                if (schedulerId == null)
                {
                    userItems.ForEach(item => item.ErpStatus = ErpStatus.BladWyslania);
                    continue;
                }

                foreach (var item in userItems)
                {
                    // Blank values produce no record, so the item keeps Brak unless the Handlowy
                    // branch below changes it.
                    if (String.IsNullOrWhiteSpace(item.Value))
                    {
                        continue;
                    }

                    // Start and end dates are cut to their date part, and each record is sent as
                    // an insert keyed by the item id.
                    var data = new HRData(item.Id, schedulerId.Value, userApplication.StartDate.Date, userApplication.EndDate.Date, item.Value, element.Name, String.Empty, settingsForm, HrDataOperationType.Insert, null);
                    hrDataToSend.Add(data);
                }
            }

            var company = await _context.Companies.FirstAsync(c => c.Id == companyId);

            var values = await _erp.PostErpValue(company, hrDataToSend, HRComponentsValuesEndpoints.PutHRDataMainComponentValue);
            if (values != null)
            {
                foreach (var value in values)
                {
                    // Returned values are matched back by LanreRexId against the item Id.
                    var hrItem = userApplicationHrItems.FirstOrDefault(c => c.Id == value.LanreRexId);
                    if (company.IntegratorType == IntegratorType.Handlowy && hrItem == null)
                    {
                        continue;
                    }

                    // For other integrator types, an unmatched id throws before SaveChangesAsync,
                    // so nothing from this run is saved.
                    if (hrItem == null)
                    {
                        throw new Exception("HrItem is null");
                    }

                    if (value.Status)
                    {
                        hrItem.ErpStatus = ErpStatus.Wyslany;
                    }
                    else
                    {
                        hrItem.ErpStatus = ErpStatus.BladWyslania;
                    }
                }

                // This covers the whole loaded list, not just this application, so any item that
                // is still Brak is marked BladWyslania.
                if (company.IntegratorType == IntegratorType.Handlowy)
                {
                    foreach (var item in userApplicationHrItems.Where(item => item.ErpStatus == ErpStatus.Brak))
                    {
                        item.ErpStatus = ErpStatus.BladWyslania;
                    }
                }
            }
        }

        await _context.SaveChangesAsync();
        // The cache is reloaded only after saving, so it reads the updated statuses.
        await SettlementHrItemCache.Load(_context, true);
    }
}
