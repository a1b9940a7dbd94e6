/*
 * Pushes change notifications to connected SignalR clients, picking recipients from the live
 * connection list by company, by user or all at once. Public methods group incoming cache models
 * by company. Private helpers then choose event names by how recent the changed dates are. Every
 * push goes through SendAsync on the hub connection service's Clients proxy. All public methods
 * except NightHoursUpdated and SendMessage catch and log exceptions, so a failed push does not
 * reach their callers.
 */
using Application.Core.Models;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Settlement;
using Application.Core.Solid.Cache;
using Application.Signalr;
using DevExtreme.AspNet.Data.ResponseModel;
using Domain;
using Domain.Abstractions;
using Domain.Helpers;
using MediatR;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Infrastructure.Services
{
    /// <summary>
    /// Holds no state of its own beyond the injected connection service, application cache and
    /// logger.
    /// </summary>
    internal sealed class SignalRService(
        IHubConnectionService hubConnectionService,
        ICacheService<Domain.Application, ApplicationBase> applicationCache,
        ILogger<SignalRService> logger) : ISignalRService
    {
        private IHubConnectionService _hubConnectionService = hubConnectionService;
        private ICacheService<Domain.Application, ApplicationBase> _applicationCache = applicationCache;
        private ILogger<SignalRService> _logger = logger;

        /// <summary>
        /// Re-reads the connection list on every access, so each method filters a fresh snapshot;
        /// the private helpers read it once into a local so both of their sends use the same set.
        /// </summary>
        private List<HubConnection> Connections => _hubConnectionService.GetConnections();
        public async Task NightHoursUpdated()
        {
            // Broadcasts to every tracked connection, with no company or user filter and no
            // payload.
            List<string> connectionIds = Connections.Select(conn => conn.ConnectionId).ToList();

            await SendAsync(connectionIds, "night_hours_notify");
        }
        public async Task SettlementUpdated(List<SettlementCacheModel> updatedSettlements)
        {
            try
            {
                // Deduplicating companies means each company's connections get one
                // settlement_notify however many settlements changed: three settlements across two
                // companies give two sends.
                List<Guid> uniqueCompanyIds = updatedSettlements.Select(c => c.CompanyId).Distinct().ToList();
                foreach (Guid companyId in uniqueCompanyIds)
                {
                    // Connection CompanyId is text, so it only matches when stored in the same
                    // form Guid.ToString() produces.
                    List<string> connectionIds = Connections.Where(c => c.CompanyId == companyId.ToString()).Select(conn => conn.ConnectionId).ToList();
                    await SendAsync(connectionIds, "settlement_notify");
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex.ToString());
            }
        }
        public async Task SettlementImportProgressNotify(string userId, int currentProgress)
        {
            try
            {
                // Targets every connection of this user in any company, sending currentProgress as
                // the single argument.
                List<string> connectionIds = Connections.Where(c => c.UserIdentifier == userId).Select(conn => conn.ConnectionId).ToList();
                await SendAsync(connectionIds, "payroll_import_progress_notify",currentProgress);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex.ToString());
            }
        }
        public async Task UserApplicationUpdated(List<UserApplicationCacheModel> updatedApplications)
        {
            try
            {
                List<int> definitionIds = updatedApplications.Select(c => c.ApplicationId)
                    .Distinct()
                    .ToList();

                // Changed applications whose ApplicationId has no matching definition in the cache
                // contribute no company, so they are never pushed.
                List<ApplicationBase> definition = _applicationCache
                    .Where(c => definitionIds.Contains(c.Id)).ToList();

                // The company comes from the cached definition's Category, not from the user
                // application model itself.
                List<Guid> uniqueCompanyIds = definition.Select(c => c.Category.CompanyId).Distinct().ToList();

                foreach (Guid companyId in uniqueCompanyIds)
                {
                    List<ApplicationBase> definitionsInCompany = definition
                        .Where(c => c.Category.CompanyId == companyId)
                        .ToList();

                    // The per-company subset passed on is whatever GetByDefinitions returns for
                    // this company's definitions.
                    List<UserApplicationCacheModel> applicationsInCompany = updatedApplications
                        .GetByDefinitions(definitionsInCompany)
                        .ToList();

                    await UpdateUserApplications(applicationsInCompany, companyId);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex.ToString());
            }
        }
        private async Task UpdateUserApplications(List<UserApplicationCacheModel> updatedApplications, Guid companyId)
        {
            List <HubConnection> connections = Connections.Where(c => c.CompanyId == companyId.ToString()).ToList();
            List<string> connectionIds = connections.Select(conn => conn.ConnectionId).ToList();

            // The window runs from two days ago to tomorrow: if today is the 10th, limit is the
            // 8th and limitEndDate the 11th.
            DateTime today = DateTime.Today;
            DateTime limit = today.AddDays(-2);
            DateTime limitEndDate = today.AddDays(1);

            // The attendance widget is told once per company when GetBetweenDates yields anything
            // for that window.
            if(updatedApplications.GetBetweenDates(limit, limitEndDate).Any())
            {
                await SendAsync(connectionIds, "attendance_widget_notify");
            }

            // Sends one calendar_notify per application to all of the company's connections, with
            // both dates cut to midnight before ToUnixTimestamp.
            foreach (UserApplicationCacheModel application in updatedApplications)
            {
                SignalRServiceUpdateApplicationArg arg = new SignalRServiceUpdateApplicationArg()
                {
                    startDate = application.StartDate.Date.ToUnixTimestamp(),
                    endDate = application.EndDate.Date.ToUnixTimestamp(),
                    userId = application.OwnerId,
                    id = application.Id,
                    type = SignalRServiceUpdateApplicationArg.SignalRServiceUpdateApplicationArgType.Application,
                };
                await SendAsync(connectionIds, "calendar_notify",arg);
            }
        }
        public async Task SendMessage(Guid companyId, string userId, string textKey)
        {
            List<string> connectionIds = Connections
                .Where(connection => connection.CompanyId == companyId.ToString())
                .Where(c => c.UserIdentifier == userId)
                .Select(c => c.ConnectionId)
                .ToList();

            // Skips the send when this user has no connection in the given company.
            if (connectionIds.Count > 0)
                await SendAsync(connectionIds, textKey);
        }
        public async Task WorkTimesUpdated(List<Application.Core.Repositories.Calendar.WorkTimeCacheModel> updatedWorkTimes)
        {
            try
            {
                List<Guid> uniqueCompanyIds = updatedWorkTimes.Select(wt => wt.CompanyId).Distinct().ToList();
                foreach(Guid companyId in uniqueCompanyIds)
                {
                    // Each company's helper call gets only its own work times, so company
                    // connections never see another company's entries.
                    List<Application.Core.Repositories.Calendar.WorkTimeCacheModel> updatedWorkTimesFromCompany = updatedWorkTimes
                        .Where(wt => wt.CompanyId == companyId).ToList();

                    await UpdateWorkTimes(updatedWorkTimesFromCompany, companyId);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex.ToString());
            }
        }
        private async Task UpdateWorkTimes(List<Application.Core.Repositories.Calendar.WorkTimeCacheModel> updatedWorkTimes, Guid companyId)
        {
            List<HubConnection> connections = Connections.Where(connection => connection.CompanyId == companyId.ToString()).ToList();
            List<string> connectionIds = connections.Select(conn => conn.ConnectionId).ToList();

            DateTime today = DateTime.Today;
            // Today-card updates cover work times dated three days ago or later: if today is the
            // 10th, entries from the 7th onward count.
            DateTime cardLimit = today.AddDays(-3);
            List<string> uniqueUserIds = updatedWorkTimes.Where(c => c.Date.Date >= cardLimit).ToList().Select(wt => wt.UserId).Distinct().ToList();
            foreach (string userId in uniqueUserIds)
            {
                // The card event goes only to that user's own connections within this company, not
                // to the whole company.
                List<string> connectionByUserIds = connections.Where(connection => connection.UserIdentifier == userId).Select(connection => connection.ConnectionId).ToList();
                if (connectionByUserIds.Count > 0)
                {
                    await SendAsync(connectionByUserIds, "rcp_today_card_notify");
                }
            }

            // The variable is reused with a tighter two-day limit for the attendance widget, so
            // with today the 10th only dates from the 8th onward trigger it.
            cardLimit = today.AddDays(-2);
            if (updatedWorkTimes.Any(c => c.Date.Date >= cardLimit))
            {
                await SendAsync(connectionIds, "attendance_widget_notify");
            }

            // Every work time gets a calendar_notify regardless of date, with start and end set to
            // the same day's timestamp.
            foreach (Application.Core.Repositories.Calendar.WorkTimeCacheModel workTime in updatedWorkTimes)
            {
                SignalRServiceUpdateApplicationArg arg = new SignalRServiceUpdateApplicationArg()
                {
                    startDate = workTime.Date.Date.ToUnixTimestamp(),
                    endDate = workTime.Date.Date.ToUnixTimestamp(),
                    userId = workTime.UserId,
                    id = workTime.Id,
                    type = SignalRServiceUpdateApplicationArg.SignalRServiceUpdateApplicationArgType.WorkTime,
                };
                await SendAsync(connectionIds, "calendar_notify", arg);
            }
        }
        private async Task SendAsync(List<string> connections, string method, object arg = null)
        {
            // When no arg is given, null is still sent as the single argument.
            await _hubConnectionService.Clients.Clients(connections).SendAsync(method, arg);
        }
    }
}
