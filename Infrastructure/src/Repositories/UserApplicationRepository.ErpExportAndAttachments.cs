/*
 * Moves a company's applications between ERP states. ExportApplicationsPost sends applications
 * waiting for dispatch and stores the Guid the ERP returns, and ExportApplicationsRemove uses that
 * Guid to delete the ERP entries. Both follow the same path: load candidate ids, build one batch
 * request, match each response item back to its application, set ErpStatus, ErpError, an
 * AcceptanceHistory entry by the importer user and email activities for the company's ERP-notify
 * role holders, then save through the unit of work. GetEmailQueue reads those email activities
 * back for a recent time window. UploadAttachment adds one file per attachment definition to an
 * existing application, and GetPredefinedApplicationHoursDayBrief lists hours of accepted timed
 * applications from the caches.
 */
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
    public async Task<List<UserApplication>> ExportApplicationsRemove(Company company)
    {
        // Because && binds tighter than ||, this keeps applications whose ErpStatus is
        // BladWyslania or OczekiwanieNaUsuniecie, plus any whose Status is Anulowany whatever
        // their ErpStatus. The Odrzucony test only counts together with BladWyslania, which the
        // first test already matches.
        var applicationIdsForRemove = GetApplicationsForExport(company.Id).Where(c => c.ErpStatus == ErpStatus.BladWyslania ||
            c.ErpStatus == ErpStatus.OczekiwanieNaUsuniecie ||
            (c.ErpStatus == ErpStatus.BladWyslania &&
            c.Status == ApplicationStatus.Odrzucony || c.Status == ApplicationStatus.Anulowany
            )
            ).Select(c => c.Id).ToList();
        // Returning before any query or ERP call means nothing is saved and callers get an empty
        // list, not null.
        if (applicationIdsForRemove.Count == 0)
        {
            return [];
        }
        // Captured before any change and passed to CompleteAsync as the start time of this batch.
        var modifiedDate = DateTime.Now;
        // Tracked entities: status changes made in both loops below are persisted by the single
        // CompleteAsync at the end.
        var applicationsFromDb = await _context.UserApplications.Where(c => applicationIdsForRemove.Contains(c.Id))
             .ToListAsync();
        List<HrEventDataDelete> end = [];
        foreach (var c in applicationsFromDb)
        {
            var definition = _applicationCache.Find(c.ApplicationId);
            ApplicationUser? recipientUser = _cache.FindUser(c.OwnerId);
            var userErpId = recipientUser?.GetErpId(company.Id);

            // An application that cannot be addressed in the ERP (no owner in the cache, no ERP id
            // for this company, no HR event in its definition, or no Guid from an earlier export)
            // is marked BladWyslania and left out of the delete request.
            if (recipientUser == null || userErpId == null || definition.HrEventDefinition == null || !c.Guid.HasValue)
            {
                c.LastModified = DateTime.Now;
                c.ErpStatus = ErpStatus.BladWyslania;
                continue;
            }
            _logger.LogInformation($"[ExportApplications] Remove application:{c}");

            HrEventDataDelete cc = new HrEventDataDelete()
            {
                EmployeeId = userErpId.Value,
                Guid = c.Guid.Value
            };
            end.Add(cc);
        }

        // Called even when end is empty, for example when every candidate failed the check above.
        var response = await _erp.DeleteApplications(company, end);

        // A null response skips all status updates below, but the BladWyslania marks from the
        // first loop are still saved.
        if (response != null)
        {
            // Recipients are non-"admin" users who hold the role named by
            // AuthRoles.FindRoleName(AuthRoles.CanApplicationErpEmailNotify) in this company and belong to the company.
            List<string> userIdsToNotify = _cache.GetUsers().Where(c => c.UserName != "admin" && c.ApplicationRoleApplicationUser.Any(ur =>
                ur.ApplicationRole.ApplicationRolePermission.Any(r => r.ApplicationRole.CompanyId == company.Id &&
                    r.IdentityRole.Name == AuthRoles.FindRoleName(AuthRoles.CanApplicationErpEmailNotify)))
                && c.ApplicationUserCompany.Any(com => com.CompanyId == company.Id)).Select(c => c.Id).ToList();

            var userImporterId = await _userRepository.GetImporterId();
            // Iterates every loaded application, including those skipped from the request. They
            // have no matching response entry and keep the status set above, except those without
            // a Guid.
            foreach (var application in applicationsFromDb)
            {
                application.LastModified = DateTime.Now;
                // An application never exported has no Guid to delete, so it goes back to Brak.
                // This overrides the BladWyslania set in the first loop.
                if (!application.Guid.HasValue)
                {
                    _logger.LogInformation($"[ExportApplications] Empty status:" + application);
                    application.ErpStatus = ErpStatus.Brak;
                    continue;
                }
                // Responses are matched by the ERP Guid. An application whose Guid is missing from
                // the response keeps its current ErpStatus.
                var applicationResponse = response.FirstOrDefault(c => c.Guid == application.Guid.Value);
                if (applicationResponse != null)
                {
                    if (applicationResponse.Status)
                    {
                        _logger.LogInformation($"[ExportApplications] Removed from ERP:" + application);
                        // A removal requested while the application is not rejected is treated as
                        // a resend: OczekiwanieNaUsuniecie becomes OczekiwanieNaWysylke, so
                        // ExportApplicationsPost picks it up again. Any other successful removal
                        // ends as UsunieteZErp.
                        application.ErpStatus = application.ErpStatus == ErpStatus.OczekiwanieNaUsuniecie && !application.Rejected() ?
                            ErpStatus.OczekiwanieNaWysylke : ErpStatus.UsunieteZErp;
                        application.ErpError = null;
                        application.Acceptances.Add(new AcceptanceHistory()
                        {
                            UserId = userImporterId,
                            Note = "UsunieteZErp",
                            Status = application.Status,
                            DateTime = DateTime.Now
                        });
                        foreach (var userId in userIdsToNotify)
                        {
                            application.Emails.Add(new ApplicationEmailActivity
                            {
                                Type = ApplicationEmailActivityType.ErpError,
                                CreatedDate = DateTime.Now,
                                UserId = userId
                            });
                        }
                    }
                    else
                    {
                        // ErpError keeps the ERP's message so it can be shown next to the failed
                        // application.
                        application.ErpStatus = ErpStatus.BladWyslania;
                        application.ErpError = applicationResponse.Error;
                        foreach (var userId in userIdsToNotify)
                        {
                            application.Emails.Add(new ApplicationEmailActivity
                            {
                                Type = ApplicationEmailActivityType.ErpError,
                                CreatedDate = DateTime.Now,
                                UserId = userId
                            });
                        }
                        _logger.LogInformation($"[ExportApplications] Remove error:" + application);
                    }
                }
            }
        }
        // Saves in every case past the early return, so failures from the first loop persist even
        // when the ERP call returned nothing.
        await _unitOfWork.CompleteAsync(modifiedDate, CacheType.ApplicationAndUser);
        return applicationsFromDb;
    }

    /// <summary>
    /// Posts HR item applications for the company's picked users. The model holds no application
    /// items (no UserApplicationItems set, no UserApplication.ItemId, whose item type name the ERP
    /// event is named after), so no application qualifies and nothing is sent. The written export
    /// is kept, outside the build, in UserApplicationRepository.ErpExportAndAttachments.Unbuilt.cs.
    /// </summary>
    public Task ExportHrItemApplications(Guid companyId)
    {
        // Only logs. The returned task is already completed, so awaiting callers continue at once.
        _logger.LogInformation($"[HrItemExportApplications] No application items to export for company {companyId}.");
        return Task.CompletedTask;
    }

    public async Task<List<UserApplication>> ExportApplicationsPost(Company company)
    {
        // Only applications waiting for dispatch are sent. Failed ones need another step to return
        // to OczekiwanieNaWysylke first.
        var applicationIdsForExport = GetApplicationsForExport(company.Id)
            .Where(c => c.ErpStatus == ErpStatus.OczekiwanieNaWysylke).Select(c => c.Id).ToList();
        if (applicationIdsForExport.Count == 0)
        {
            return [];
        }
        var startModifiedDate = DateTime.Now;
        var maxCountReached = false;
        // A limit of zero or less means no limit. Example: 250 waiting with a limit of 100 sends
        // the first 100 and sets maxCountReached, which drives the recursion below.
        if (_options.MaxApplicationExportPackCount > 0 && applicationIdsForExport.Count > _options.MaxApplicationExportPackCount)
        {
            applicationIdsForExport = applicationIdsForExport.Take(_options.MaxApplicationExportPackCount).ToList();
            maxCountReached = true;
        }

        var applications = await _context.UserApplications.Where(c => applicationIdsForExport.Contains(c.Id))
            .ToListAsync();
        
        List<HrEventData> byUserResponse = [];
        foreach (var application in applications)
        {
            _logger.LogInformation($"[ExportApplications] Export application:" + application);
            // Daily events send the start and end dates at midnight. Timed applications switch to
            // hourly events and send the exact start and end times instead.
            var eventType = HrEventType.zdarzenieDzienne;
            var start = application.StartDate.Date;
            var finish = application.EndDate.Date;
            if (application.HasTime())
            {
                eventType = HrEventType.zdarzenieGodzinowe;
                start = application.GetStartTime()!.Value;
                finish = application.GetEndTime()!.Value;
            }

            var definition = _applicationCache.Find(application.ApplicationId);
            ApplicationUser? recipientUser = _cache.FindUser(application.OwnerId);
            var userErpId = recipientUser?.GetErpId(company.Id);
            // The deputy is optional: a missing deputy or a deputy without an ERP id sends null.
            int? deputyErpId = _cache.FindUser(application.DeputyId)?.GetErpId(company.Id);

            // A missing owner also leaves userErpId null through the ?. above. If both the ERP id
            // and the HR event are missing, the event message is written second and wins.
            if (recipientUser == null || userErpId == null || definition.HrEventDefinition == null)
            {
                application.LastModified = DateTime.Now;
                application.ErpStatus = ErpStatus.BladWyslania;
                if (userErpId == null)
                {
                    application.ErpError = "Brak ERP id użytkownika.";
                }
                if (definition.HrEventDefinition == null)
                {
                    application.ErpError = "Brak wybranego zdarzenia w konfiguracji.";
                }
                continue;
            }

            var hrEvent = new HrEventData()
            {
                EPracownikId = application.Id,
                EmployeeId = userErpId.Value,
                DeputyId = deputyErpId,
                EventName = definition.HrEventDefinition.Name,
                EventType = eventType,
                InstanceType = application.R2InstanceType,
                Start = start.ToUnixTimestamp(),
                Finish = finish.ToUnixTimestamp()
            };

            byUserResponse.Add(hrEvent);
        }

        // Called even when byUserResponse is empty because every application failed the checks
        // above.
        var response = await _erp.PostApplications(company, byUserResponse);

        // Saves the BladWyslania marks set above and returns null, so the recursive caller below
        // adds nothing for this pack.
        if (response == null)
        {
            await _unitOfWork.CompleteAsync(startModifiedDate, CacheType.ApplicationAndUser);
            return null;
        }
        List<string> userIdsToNotify = _cache.GetUsers().Where(c => c.UserName != "admin" && 
            c.ApplicationRoleApplicationUser.Any(ur =>
            ur.ApplicationRole.ApplicationRolePermission.Any(r => r.ApplicationRole.CompanyId == company.Id &&
                r.IdentityRole.Name == AuthRoles.FindRoleName(AuthRoles.CanApplicationErpEmailNotify)))
            && c.ApplicationUserCompany.Any(com => com.CompanyId == company.Id)
          ).Select(c => c.Id).ToList();

        var userImporterId = await _userRepository.GetImporterId();
        foreach (var application in applications)
        {
            // Applications without a response entry are left untouched, so ones that were sent
            // keep OczekiwanieNaWysylke and come up again on the next run.
            var applicationResponse = response.FirstOrDefault(c => c.EPracownikId == application.Id);
            if (applicationResponse != null)
            {
                application.LastModified = DateTime.Now;
                if (applicationResponse.Status)
                {
                    application.ErpStatus = ErpStatus.PobranyZErp;
                    // The Guid stored here is what ExportApplicationsRemove later sends to delete
                    // the ERP entry. An application without it cannot be removed.
                    application.Guid = applicationResponse.Guid;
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
                    application.ErpStatus = ErpStatus.BladWyslania;
                    application.ErpError = applicationResponse.Error;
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

        // If every application in a capped pack stayed waiting, the next call would select the
        // same ids, so recursion stops.
        if (maxCountReached && applications.Any(a => a.ErpStatus != ErpStatus.OczekiwanieNaWysylke))
        {
            // Saves this pack's changes before the recursive call selects the waiting ids again.
            await _unitOfWork.CompleteAsync(startModifiedDate, CacheType.ApplicationAndUser);
            // Each recursive call takes at most MaxApplicationExportPackCount ids. It recurses
            // only while more than that remain in Waiting and this pack moved at least one out
            // of Waiting. Applications with no entry in the response keep Waiting and would be
            // picked up again.
            var otherApplications = await ExportApplicationsPost(company);
            // Null comes back when the recursive pack got no ERP response. Its changes were saved
            // there, but its applications are not added here.
            if (otherApplications != null)
            {
                applications.AddRange(otherApplications);
            }
        }
        // Runs after the recursion as well, saving anything tracked since the save before the
        // recursive call.
        await _unitOfWork.CompleteAsync(startModifiedDate, CacheType.ApplicationAndUser);
        return applications;
    }

    public async Task<List<ApplicationEmailQueueResource>?> GetEmailQueue(Guid companyId)
    {
        // The time window is relative to now. For example, ShowEmailActivityInMinutes = 60 keeps
        // activities created in the last hour, newest first.
        var activities = _context.ApplicationEmailActivity
            .Include(c => c.User)
            .Include(c => c.Application)
            .ThenInclude(c => c.Owner)
            .Include(c => c.Application)
            .ThenInclude(c => c.Application)
            .Where(c => c.CreatedDate >
            DateTime.Now.AddMinutes(-_options.ShowEmailActivityInMinutes))
            .Select(c => new ApplicationEmailQueueResource
            {
                Id = c.Id,
                Type = c.Type,
                Created = c.CreatedDate,
                // No send error is stored with an activity, so an entry is queued until sent.
                Status = c.WasSendDate == null ?
                ApplicationEmailActivityStatus.InQueue :
                ApplicationEmailActivityStatus.Send,
                UserId = c.Application.OwnerId,
                UserName = c.Application.Owner.DisplayName,
                CreatedUserId = c.UserId,
                CreatedUserName = c.User.UserName!,
                ApplicationId = c.ApplicationId,
                ApplicationName = c.Application.Application.Name
            }).OrderByDescending(c => c.Created);

        // The projection runs in the database. The importer masking and email lookups below work
        // on the materialised list.
        var activitiesList = await activities.ToListAsync();
        foreach (var activity in activitiesList)
        {
            // The importer account stands for automated actions, so its id and name are cleared on
            // both the owner side and the creator side. GetImporterId is awaited synchronously on
            // every comparison.
            if (activity.UserId == _userRepository.GetImporterId().Result)
            {
                activity.UserId = null;
                activity.UserName = null;
            }
            if (activity.CreatedUserId == _userRepository.GetImporterId().Result)
            {
                activity.CreatedUserId = null;
                activity.CreatedUserName = null;
            }
            // Emails come from the user cache, not the query. They are set only when a matching
            // user is found.
            var user = _cache.FindUser(activity.CreatedUserId!);
            if (user != null)
            {
                activity.CreatedUserEmail = user.Email;
            }
            user = _cache.FindUser(activity.UserId!);
            if (user != null)
            {
                activity.Email = user.Email;
            }
        }
        return activitiesList;
    }

    public async Task UploadAttachment(IFormFile file, int applicationId, Guid companyId, string requestedUserId)
    {
        var startModData = DateTime.Now;

        // Looks up the application only among those GetUserApplications returns for the requesting
        // user in this company. An application outside that set, or a cancelled or rejected one,
        // gets the same Forbidden error.
        var application = GetUserApplications(requestedUserId, companyId).FirstOrDefault(a => a.Id == applicationId);
        if (application == null || application.Status is ApplicationStatus.Anulowany or ApplicationStatus.Odrzucony)
        {
            throw new SepException("Forbidden");
        }

        // The file name carries the attachment definition id before the first "|". For example,
        // "12|scan.pdf" gives 12, and a non-numeric prefix makes int.Parse throw.
        var definitionId = int.Parse(file.FileName.Split("|").First());
        var definition = _applicationCache.Find(application.ApplicationId);
        var applicationValue = await _context.UserApplications
            .Include(c => c.Attachments)
            .ThenInclude(c => c.Attachment)
            .ThenInclude(c => c.Definition)
            .FirstAsync(c => c.Id == applicationId);

        // Only one attachment per definition is allowed. A second upload for the same definition
        // is refused rather than replacing the first.
        if (applicationValue.Attachments.Any(att => att.Attachment.DefinitionId == definitionId))
        {
            throw new SepException("Forbidden");
        }

        // First throws if the application's definition has no attachment definition with that id.
        var def = definition.AttachmentDefinitions.First(a => a.Id == definitionId);
        // Uploading to an existing application is allowed only where the attachment definition
        // permits it.
        if (!def.CanUploadOnCreatedApplication)
        {
            throw new SepException("Forbidden");
        }

        // The file is attached through the tracked applicationValue, and the following
        // CompleteAsync persists it.
        await applicationValue.UploadFiles([file], definition, true, requestedUserId);
        await _unitOfWork.CompleteAsync(startModData, CacheType.ApplicationAndUser);
    }

    public IEnumerable<PredefinedApplicationHoursDayBrief> GetPredefinedApplicationHoursDayBrief(Guid companyId)
    {
        // Reads from the caches, not the database. Each company definition with a predefined type
        // is joined to accepted timed applications of that definition, one entry per application.
        // The date comes from StartDate, and hours are 0 when GetWorkTime returns null.
        return _applicationCache.Where(x => x.PredefinedApplicationType != null && x.Category.CompanyId == companyId)
            .SelectMany(applicationDef =>
                _userApplicationCache.GetCache().Where(x => x.ApplicationId == applicationDef.Id && x.HasTime() && x.Status == ApplicationStatus.Zaakceptowany)
                    .Select(x => new PredefinedApplicationHoursDayBrief
                    {
                        PredefinedApplicationType = (PredefinedApplicationType)applicationDef.PredefinedApplicationType,
                        Date = DateOnly.FromDateTime(x.StartDate),
                        UserId = x.OwnerId,
                        Hours = x.GetWorkTime()?.TotalHours ?? 0,
                    })
            );
    }
}
