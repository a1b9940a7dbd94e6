/*
 * Pushes a company's queued HR events and application emails to the ERP through `_erp` and records
 * the outcome on the tracked entities. `GetPendingHrEvents` loads HR items waiting for sending and
 * resets those that must not reach the ERP. It saves those resets, posts the rest, then writes
 * each returned status back by item id. `GetEmailsQueue` turns unsent email activities into queue
 * resources, marks ones with no employee number as errors, saves, posts the list and returns it.
 */
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Models;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Domain.UserApplications;
using Microsoft.EntityFrameworkCore;
using System.Security.Cryptography;
using static Domain.Helpers.DateTimeExtensions;

namespace Infrastructure.Repositories
{
    internal sealed partial class UserApplicationRepository : IUserApplicationRepository
    {
        async Task IUserApplicationRepository.GetPendingHrEvents(Guid companyId)
        {
            // Statuses are compared as ints in the query; only items in OczekiwanieNaWysylke for
            // this company are loaded, projected with the employee's and deputy's foreign id
            // lists.
            var data = await _context.UserApplicationHrItems
                .Where(c => c.CompanyId == companyId && (int)c.EventErpStatus == (int)ErpStatus.OczekiwanieNaWysylke)
                .Select(c => new
                {
                    c.Id,
                    c.Status,
                    HrElementDefinitionName = c.UserApplication.Application.HrElementDefinition.Name,
                    c.UserApplication.StartDate,
                    c.UserApplication.EndDate,
                    Foreign = c.User.ForeignIds,
                    DeputyForeign = c.UserApplication.Deputy.ForeignIds
                }).ToListAsync();

            // Nothing is saved or sent to the ERP when no item is pending.
            if (data.Count is 0)
                return;

            var result = new List<HrEventData>();

            foreach (var e in data)
            {
                if (e.Status is UserApplicationHrItemStatus.Rejected
                    || e.Status is UserApplicationHrItemStatus.Annulled
                    || string.IsNullOrWhiteSpace(e.HrElementDefinitionName))
                {
                    //z erp pobierane są tylko statusy wysłane. więc te nie powinny trafić na tą listę
                    var itemsWithEventDefinitions = await _context.UserApplicationHrItems.FindAsync(e.Id);
                    // Resetting to Brak takes the item off the pending list, so it is not picked
                    // up again on the next run.
                    itemsWithEventDefinitions.EventErpStatus = ErpStatus.Brak;
                    itemsWithEventDefinitions.EventErpError = null;
                    continue;
                }

                // Every event is sent as zdarzenieDzienne, and `.Date` drops the time of day, so a
                // start of 10:30 becomes midnight before conversion to a Unix timestamp.
                var type = HrEventType.zdarzenieDzienne;
                var startDate = e.StartDate.Date;
                var endDate = e.EndDate.Date;

                //daleko najczęstszy przypadek
                var fId = e.Foreign.FirstOrDefault(c => c.CompanyId == companyId)?.ForeignId;

                // A missing mapping for this company takes the item out of the queue the same way
                // a rejected item is.
                if (fId is null)
                {
                    //nie powinno mieć miejsca, ale jeżeli z jakiegoś powodu pracownik nie ma mapy w erp - nie dopuszczamy żeby to trafiło do erp
                    var itemWithAddedError = await _context.UserApplicationHrItems.FirstAsync(x => x.Id == e.Id);
                    itemWithAddedError.EventErpStatus = ErpStatus.Brak;
                    itemWithAddedError.EventErpError = null;
                    continue;
                }

                // The deputy is optional; with no mapping for this company, DeputyId stays null
                // and the event is still sent.
                int? deputyId = e.DeputyForeign.FirstOrDefault(c => c.CompanyId == companyId)?.ForeignId;

                var item = new HrEventData()
                {
                    EPracownikId = e.Id,
                    EmployeeId = fId.Value,
                    DeputyId = deputyId,
                    EventName = e.HrElementDefinitionName,
                    EventType = type,
                    Start = ToUnixTimestamp(startDate),
                    Finish = ToUnixTimestamp(endDate)
                };

                result.Add(item);
            }

            // zapisz zmiany rejestracji błędów prisnia i odmówień przed wywołaniem erp
            await _context.SaveChangesAsync();

            // Saving first keeps the resets above even if the ERP call below throws.
            var company = await _context.Companies.FindAsync(companyId);

            var response = await _erp.PostApplications(company, result);


            // With a null response, sent items keep their pending status and are picked up again
            // on a later call.
            if (response is null)
                return;
            else
            {
                foreach (var r in response)
                {
                    var itemToUpdate = await _context.UserApplicationHrItems.FindAsync(r.EPracownikId);
                    // On success the ERP Guid is stored as EventId and any earlier error is
                    // cleared; on failure the ERP error text is kept.
                    if (r.Status)
                    {
                        itemToUpdate.EventErpStatus = ErpStatus.Wyslany;
                        itemToUpdate.EventErpError = null;
                        itemToUpdate.EventId = r.Guid;
                    }
                    else
                    {
                        itemToUpdate.EventErpStatus = ErpStatus.BladWyslania;
                        itemToUpdate.EventErpError = r.Error;
                    }
                }
                await _context.SaveChangesAsync();
            }
        }

        async Task<List<ApplicationEmailQueueResource>> IUserApplicationRepository.GetEmailsQueue(Guid companyId)
        {
            // Only activities that are NotSend and have TrySend below 3 are queued, so a value of
            // 2 is included and 3 is not.
            var emails = await _context.ApplicationEmailActivities.Where(c => c.CompanyId == companyId &&
            (int)c.Status == (int)ApplicationEmailStatus.NotSend && c.TrySend < 3)
                .Select(c => new
                {
                    c.Activity.OccuredAt,
                    ActivityId = c.Id,
                    c.UserApplication.Id,
                    UserName = c.UserApplication.User.Name,
                    c.UserApplication.User.ForeignIds,
                    c.Tyle,
                    c.Type,
                    Template = c.UserApplication.Application.Nazwa
                }).ToListAsync();

            // Callers get null, not an empty list, when nothing is queued, and the ERP is not
            // called.
            if (emails.Count is 0)
                return null;

            var result = new List<ApplicationEmailQueueResource>();

            foreach (var email in emails)
            {
                var fId = email.ForeignIds.FirstOrDefault(c => c.CompanyId == companyId)?.ForeignId;

                // DuplicateDns and DuplicateSad activities are queued even without an employee
                // number.
                if (fId is null && email.Type is not ApplicationEmailActivityType.DuplicateDns
                    && email.Type is not ApplicationEmailActivityType.DuplicateSad)
                {
                    var ac = await _context.ApplicationEmailActivities.FirstAsync(c => c.Id == email.ActivityId);
                    ac.Status = ApplicationEmailStatus.Error;
                    ac.ErrorDescription = "Pracownik nie posiada nr kadrowego";
                    continue;
                }

                var item = new ApplicationEmailQueueResource()
                {
                    UserId = email.Id,
                    EmployeeId = fId ?? 0,
                    Type = email.Type,
                    UserName = email.UserName,
                    Data = email.Tyle,
                    ApplicationName = email.Template,
                    OccuredAt = email.OccuredAt
                };
                result.Add(item);
            }
            // Saves the Error marks before posting, so they persist whatever the ERP call does.
            await _context.SaveChangesAsync();
            var company = await _context.Companies.FindAsync(companyId);
            await _erp.PostEmailsQueue(company, result);

            return result;
        }
    }
}
