// Left out of the build (see the README): the model has no UserApplicationItems, UserApplication.ItemId, ICache.FindCompany, tuple GetUsers or GetApplicationsForHrExport; the built version is in UserApplicationRepository.ErpExportAndAttachments.cs.
using Application;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Exceptions;
using Application.Core.Models;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Dto;
using Application.Core.Services;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;
using AutoMapper;
using AutoMapper.Internal;
using Broker.Messages;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Domain.UserApplications;
using Domain.ValueObjects;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using File = System.IO.File;

namespace Infrastructure.Repositories;

internal sealed partial class UserApplicationRepository : IUserApplicationRepository
{
    /// <summary>
    /// Posts HR item applications for the company's picked users, using the item type name as the
    /// ERP event name instead of the definition's HrEventDefinition.
    /// </summary>
    public async Task ExportHrItemApplications(Guid companyId)
    {
        // The company and the users come from the cache, not the database.
        var company = _cache.FindCompany(companyId);
        // Only the picked users are used here; the first tuple element is discarded.
        var (_, pickedUsers) = _cache.GetUsers(companyId);

        // Nothing is posted, logged or saved when no application of the picked users is due for
        // export.
        var applicationIdsForExport = GetApplicationsForHrExport(pickedUsers.Select(c => c.Id));

        if (applicationIdsForExport.Count != 0)
        {
            // This one timestamp, taken before the ERP call, is passed to both saves below. Each
            // application's LastModified gets the time of its own change instead.
            var modifiedDate = DateTime.Now;

            // Loaded without AsNoTracking, so the status, error, acceptance and e-mail changes
            // made below are written by CompleteAsync.
            var applications = await _context.UserApplications.Where(c => applicationIdsForExport.Contains(c.Id))
                .ToListAsync(); 

            List<HrEventData> byUserResponse = [];
            foreach (var application in applications)
            {
                // Logged once per application before any check, so skipped applications also
                // appear in the log.
                _logger.LogInformation($"[HrItemExportApplications] Export application:" + application);
                var eventType = HrEventType.zdarzenieDzienne;
                var start = application.StartDate.Date;
                var finish = application.EndDate.Date;
                // Timed requests are sent as Hour events with exact start and end. Otherwise whole
                // dates are sent, truncated to midnight.
                if (application.HasTime())
                {
                    // Hour events take the application's start and end times; the null-forgiving
                    // Value relies on HasTime having confirmed them.
                    eventType = HrEventType.zdarzenieGodzinowe;
                    start = application.GetStartTime()!.Value;
                    finish = application.GetEndTime()!.Value;
                }

                // Owner and deputy are both mapped to their ERP ids for this company. A deputy
                // without one is sent as null, while an owner without one stops this application.
                ApplicationUser? recipientUser = _cache.FindUser(application.OwnerId);
                var userErpId = recipientUser?.GetErpId(company.Id);
                int? deputyErpId = _cache.FindUser(application.DeputyId)?.GetErpId(company.Id);
                // Loaded one at a time, synchronously, for each application. First and
                // ItemId.Value throw when the item is missing or ItemId is null.
                var applicationItem = _context.UserApplicationItems.Include(c => c.Item)
                        .ThenInclude(c => c.Type).First(c => c.Id == application.ItemId.Value);

                // Skipped applications are marked as a send error and left out of the post.
                // ErpError is set only when the ERP id is missing, so a missing user or type name
                // keeps its previous error text.
                if (recipientUser == null || userErpId == null || applicationItem.Item.Type.Name == null)
                {
                    application.LastModified = DateTime.Now;
                    application.ErpStatus = ErpStatus.BladWyslania;
                    if (userErpId == null)
                    {
                        application.ErpError = "Brak ERP id użytkownika.";
                    }
                    continue;
                }

                // EPracownikId carries the application id, and the response is matched back to the
                // applications by that id.
                var ii = new HrEventData()
                {
                    EPracownikId = application.Id,
                    EmployeeId = userErpId.Value,
                    DeputyId = deputyErpId,
                    EventName = applicationItem.Item.Type.Name,
                    EventType = eventType,
                    InstanceType = application.R2InstanceType,
                    Start = start.ToUnixTimestamp(),
                    Finish = finish.ToUnixTimestamp()
                };

                byUserResponse.Add(ii);
            }

            // All collected events go in one call; an empty list is still posted when every
            // application was skipped.
            var response = await _erp.PostApplications(company, byUserResponse);

            // Saves the Error markings from the loop even when the ERP call fails.
            if (response == null)
            {
                await _unitOfWork.CompleteAsync(modifiedDate, CacheType.ApplicationAndUser);
                return;
            }
            // Unlike the other exports, this recipient list does not require membership in the
            // company through ApplicationUserCompany.
            List<string> userIdsToNotify = _cache.GetUsers().Where(c => c.UserName != "admin" &&
                c.ApplicationRoleApplicationUser.Any(ur =>
                    ur.ApplicationRole.ApplicationRolePermission.Any(r => r.ApplicationRole.CompanyId == company.Id &&
                                r.IdentityRole.Name == AuthRoles.FindRoleName("59")))
              ).Select(c => c.Id).ToList();

            // The importer account is the author of every acceptance entry added for an exported
            // application.
            var userImporterId = await _userRepository.GetImporterId();
            // Applications missing from the response keep the state set above: skipped ones stay
            // marked as errors, and the rest keep their loaded values.
            foreach (var application in applications)
            {
                // FirstOrDefault takes the first response entry with the id, so a duplicate entry
                // is ignored.
                var b = response.FirstOrDefault(c => c.EPracownikId == application.Id);
                if (b != null)
                {
                    // LastModified is updated for every matched application, whether it succeeded
                    // or not.
                    application.LastModified = DateTime.Now;
                    
                    // A success records the ERP guid, clears any earlier error and adds an
                    // acceptance entry by the importer with the application's current status. It
                    // also queues a SentToERP e-mail for every user in the notify list.
                    if (b.Status)
                    {
                        application.ErpStatus = ErpStatus.PobranyZErp;
                        application.Guid = b.Guid;
                        application.ErpError = null;
                        _logger.LogInformation($"[ExportApplications] application exported:" + application);
                        application.Acceptances.Add(new AcceptanceHistory()
                        {
                            UserId = userImporterId,
                            Note = "Wyslany",
                            Status = application.Status,
                            DateTime = DateTime.Now
                        });
                        foreach (var userId in userIdsToNotify)
                        {
                            application.Emails.Add(new ApplicationEmailActivity
                            {
                                Type = ApplicationEmailActivityType.SentToERP,
                                CreatedDate = DateTime.Now,
                                UserId = userId
                            });
                        }

                    }
                    else
                    {
                        // A rejection stores the ERP error text and queues an ErpError e-mail for
                        // each user in the notify list; no acceptance entry is added.
                        application.ErpStatus = ErpStatus.BladWyslania;
                        application.ErpError = b.Error;
                        foreach (var userId in userIdsToNotify)
                        {
                            application.Emails.Add(new ApplicationEmailActivity
                            {
                                Type = ApplicationEmailActivityType.ErpError,
                                CreatedDate = DateTime.Now,
                                UserId = userId
                            });
                        }
                        _logger.LogInformation($"[ExportApplications] export error:" + application);
                    }
                }
            }

            // One save covers every change from both loops.
            await _unitOfWork.CompleteAsync(modifiedDate, CacheType.ApplicationAndUser);
        }
        return;
    }
}
