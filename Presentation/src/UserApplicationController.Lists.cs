/*
 * Serves list, filter-value and calendar queries over user applications, and handles deputy
 * accept/reject and bulk status changes. Read endpoints pull from the user-application repository
 * or the in-memory caches and shape results for DevExtreme data loaders. Deputy endpoints load one
 * application or every application in its period, check deputy access per item, commit through the
 * repository, then reload that application's cache entry so later cached reads match the store.
 * The range endpoints pass each id to a single-item handler, swallow per-item exceptions and
 * return Ok.
 */
using Application;
using Application.Abstractions;
using Application.Applications;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Repositories;
using Application.Core.Services;
using Application.Core.Solid.Cache;
using Application.DevExtreme;
using Application.Extensions;
using Application.Signalr;
using DevExtreme.AspNet.Data;
using Domain;
using Application.Core.Repositories.Calendar;
using Domain.Abstractions;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.SignalR;
using System.Threading.Tasks;
using UserApplication = Domain.UserApplication;

namespace Presentation.Controllers
{
    public partial class UserApplicationController : CoreController
    {
        /// <summary>
        /// Returns the requested owners' applications that touch any requested day, restricted to
        /// the company's definitions and the caller's removed-from-ERP permission, and projected to
        /// a flat shape with names, Unix timestamps and time strings.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpPost("group-actions")]
        public IActionResult GetUserApplicationsGroupList([FromBody] UserApplicationGroupActionsBody body)
        {
            // Days are converted to DateTime once here, so the overlap test below does not convert
            // them again for every application.
            var filter = body.Applications.Select(c => new
            {
                c.UserId,
                Days = c.Days.Select(d => d.ToDateTime()).ToList()
            }).ToList();


            var definitions = _applicationCache.GetCache().GetByCompanyId(GuidCompanyId).ToList();

            // An empty filter list disables that filter rather than matching nothing, e.g. no
            // statuses selected means every status passes.
            bool ignoreStatusFilter = body.FilteredApplicationStatuses.Count == 0;
            bool ignoreDefinitionFilter = body.FilteredApplicationTypes.Count == 0;

            // A day matches when Between accepts it for the application's start and end, or when
            // it lies strictly inside them, e.g. start on the 3rd, end on the 5th and day the 4th
            // matches through the second test.
            var applications = _userApplicationCache.GetCache()
                .GetByDefinitions(definitions)
                .ApplyRemovedFromErpPermissions(CanApplicationRemovedFromErp())
                .Where(c => ignoreDefinitionFilter || body.FilteredApplicationTypes.Contains(c.ApplicationId))
                .Where(c => ignoreStatusFilter || body.FilteredApplicationStatuses.Contains(c.Status))
                .Where(application => filter.Any(c => c.UserId == application.OwnerId && c.Days.Any(d => (d.Between(application.StartDate, application.EndDate)) || (application.StartDate < d && application.EndDate > d))))
                .Select(application => new
                {
                    application.Id, application.Status,
                    ApplicationName = definitions.First(c => c.Id == application.ApplicationId).Name,
                    application.OwnerId, OwnerName = _cache.FindUser(application.OwnerId).DisplayName,
                    StartDate = application.StartDate.ToUnixTimestamp(), EndDate = application.EndDate.ToUnixTimestamp(),
                    StartTime = application.GetStartTimeString(), EndTime = application.GetEndTime(),
                    Duration = application.HasTime() ? application.GetWorkTime(false).ToShortTime() : null,
                    RemovedFromErp = application.ErpStatus == ErpStatus.UsunieteZErp
                }).ToList();

            return Ok(applications);
        }

        /// <summary>
        /// Users without the application permission get an empty 200 response instead of an error,
        /// so this endpoint needs only authentication.
        /// </summary>
        [Authorize]
        [HttpGet("badges")]
        public IActionResult CalculateBadges()
        {
            if (!CanApplication())
                return Ok();

            // Only the current user's important applications (third argument true) are counted,
            // and only their ids are sent back.
            var applicationIds = _userApplicationRepository.GetUserApplications(UserId, GuidCompanyId, true, null).Select(a => a.Id)
                .ToList();
            return Ok(applicationIds);
        }

        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpGet]
        public async Task<IActionResult> GetApplications(DataSourceLoadOptions loadOptions, bool importantOnly = false, string language = null)
        {
            // Load options are filled in before the smart filter and sort read them below.
            DxSettings.DxFillLoadOptions(loadOptions, false, "CreatedDate", true, "Id");

            var source = _userApplicationRepository.GetUserApplications(UserId, GuidCompanyId, importantOnly, null);
            // This call changes loadOptions in place and its result is not used, so it must run
            // before DataSourceLoader.Load consumes those options.
            await _dxFilterService.ApplyUserApplicationDefinitionNameSmartFilter(loadOptions, UserId, GuidCompanyId, importantOnly, language);
            // The sort result is passed with the source to PrepareApplicationsForDataSource, which
            // builds the sequence that DataSourceLoader pages and filters.
            var sortResult = await _dxFilterService.ApplyUserApplicationDefinitionNameSmartSort(loadOptions, source, UserId, GuidCompanyId, importantOnly, language);

            var result = DataSourceLoader.Load<UserApplicationCacheModel>(PrepareApplicationsForDataSource(source, sortResult), loadOptions);
            return Ok(result);
        }

        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpGet("important")]
        public async Task<IActionResult> GetApplicationsImportantOnly(DataSourceLoadOptions loadOptions, string language = null)
        {
            // Same pipeline as GetApplications with importantOnly forced to true.
            return await GetApplications(loadOptions, true, language);
        }

        /// <summary>
        /// Returns distinct translated values for the requested columns, cached under a key built
        /// from company, target user, language, the sorted column set and importantOnly, with a
        /// separate short-lived entry when a filter is supplied.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpGet("column-filter-values")]
        public async Task<IActionResult> GetColumnFilterValues([FromQuery] List<string> columns, [FromQuery] string language = null, [FromQuery] string userId = null, [FromQuery] bool importantOnly = false, DataSourceLoadOptions filterOptions = null)
        {
            // A null or empty column list is rejected, as is a list longer than 10 below, which
            // caps the work done per request.
            if (columns == null || columns.Count == 0)
                return BadRequest("At least one column must be specified");

            if (columns.Count > 10)
                return BadRequest("Maximum 10 columns allowed");

            var userLanguage = language;
            // Without an explicit language, the current user's preferred language is used, so the
            // cache key and translations follow that user.
            if (string.IsNullOrWhiteSpace(userLanguage))
            {
                var user = _cache.FindUser(UserId);
                userLanguage = user.GetPreferredLanguage();
            }

            var targetUserId = string.IsNullOrWhiteSpace(userId) ? UserId : userId;
            // Reading another user's values requires the admin-view permission; requests for one's
            // own values need none.
            if (targetUserId != UserId && !CanApplicationAdminView())
                return Forbid();

            // Columns are sorted before joining, so ["Status","Name"] and ["Name","Status"] both
            // give "Name-Status" and share one cache entry.
            var columnsKey = string.Join("-", columns.OrderBy(c => c));

            if (filterOptions?.Filter != null && filterOptions.Filter.Count > 0)
            {
                // The limit counts only the top-level elements of the filter list; the serialized
                // length check below bounds the rest.
                if (filterOptions.Filter.Count > 100)
                    return BadRequest("Filter complexity exceeded");

                var filterJson = JsonSerializer.Serialize(filterOptions.Filter);
                if (filterJson.Length > 4000)
                    return BadRequest("Filter is too long");

                // The SHA-256 hex of the filter JSON is appended after "-f-", so identical filters
                // share an entry while the key length stays fixed whatever the filter size.
                var filterHash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(filterJson)));
                var filteredKey = Domain.Helpers.Constants.CacheKeys.UserApplicationFilterValuesKey(GuidCompanyId, targetUserId, userLanguage, columnsKey, importantOnly) + "-f-" + filterHash;

                var filteredValues = await _memoryCache.GetOrCreateAsync(filteredKey, async entry =>
                {
                    // Filtered entries live 60 seconds, against 15 minutes for unfiltered ones,
                    // since filter combinations vary far more.
                    entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromSeconds(60);

                    var apps = _userApplicationRepository.GetUserApplications(targetUserId, GuidCompanyId, importantOnly, null);
                    // A fresh options object carrying only the filter keeps the client's paging
                    // and sorting from shrinking the set whose distinct values are computed.
                    var filterOnlyOptions = new DataSourceLoadOptions { Filter = filterOptions.Filter };
                    await _dxFilterService.ApplyUserApplicationDefinitionNameSmartFilter(filterOnlyOptions, targetUserId, GuidCompanyId, importantOnly, userLanguage);

                    // The loaded data is cast back to the cache model so the repository overload
                    // that takes already-filtered items can translate them.
                    var filtered = DataSourceLoader.Load(apps, filterOnlyOptions).data.Cast<UserApplicationCacheModel>();
                    return await _userApplicationRepository.GetDistinctTranslatedColumnValues(filtered, GuidCompanyId, userLanguage, columns);
                });

                return Ok(filteredValues);
            }

            // Without a filter, the repository computes the values from the target user's
            // applications directly and the result is cached for 15 minutes.
            var cacheKey = Domain.Helpers.Constants.CacheKeys.UserApplicationFilterValuesKey(GuidCompanyId, targetUserId, userLanguage, columnsKey, importantOnly);
            var values = await _memoryCache.GetOrCreateAsync(cacheKey, async entry =>
            {
                entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(15);
                return await _userApplicationRepository.GetDistinctTranslatedColumnValues(targetUserId, GuidCompanyId, userLanguage, columns, importantOnly);
            });

            return Ok(values);
        }

        /// <summary>
        /// Calendar feed limited to the current user's important applications; the non-important
        /// variant below differs only in that flag.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanApplicationViewCalendar)]
        [HttpGet("calendar/important")]
        public IActionResult GetApplicationsCalendarImportant(DataSourceLoadOptions loadOptions)
        {
            // Unlike the list endpoints, the second argument here is true; DataSourceLoader output
            // is then reshaped by GetCalendarData.
            DxSettings.DxFillLoadOptions(loadOptions, true, "CreatedDate", true, "Id");

            var result = DataSourceLoader.Load(_userApplicationRepository.GetUserApplications(UserId, GuidCompanyId, true, null), loadOptions);
            var calendarData = GetCalendarData(result.data.Cast<object>());
            return Ok(calendarData);
        }

        [Authorize(Policy = AuthRoles.CanApplicationViewCalendar)]
        [HttpGet("calendar")]
        public IActionResult GetApplicationsCalendar(DataSourceLoadOptions loadOptions)
        {
            DxSettings.DxFillLoadOptions(loadOptions, true, "CreatedDate", true, "Id");

            var result = DataSourceLoader.Load(_userApplicationRepository.GetUserApplications(UserId, GuidCompanyId, false, null), loadOptions);
            var calendarData = GetCalendarData(result.data.Cast<object>());
            return Ok(calendarData);
        }

        /// <summary>
        /// Notifies connected clients that overtime changed for the application's owner, but only
        /// when the application's definition is one of the three overtime-collecting definitions in
        /// the company configuration.
        /// </summary>
        private async Task UpdateOvertimeSignalR(Guid companyId, UserApplication application, CompanyOvertimeConfiguration configuration)
        {
            if (configuration == null)
                return;

            if (configuration.DayCollectApplicationId != application.ApplicationId
                && configuration.HourCollectApplicationId != application.ApplicationId
                && configuration.HolidayHourCollectApplicationId != application.ApplicationId)
                return;

            // Every connection registered under the company id string receives the message, which
            // carries Value 0 and the owner id.
            var connections = _hub.GetConnections(companyId.ToString()).ToList();
            await _hubConnectionService.Clients
                .Clients(connections.Select(c => c.ConnectionId).ToList())
                .SendAsync("overtime_updated", new { Value = 0, application.OwnerId });
        }

        /// <summary>
        /// Rejects as deputy one application or, when periodic actions are allowed, all
        /// applications sharing its period.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpPut("rejectDeputy/{id}")]
        public async Task<IActionResult> RejectDeputyApplication(int id, [FromBody] ApplicationChangeStatusViewModel model, bool fromEmail = false)
        {
            var userApplication = await _repository.UserApplication.Find(id, true);
            if (userApplication == null)
                return NotFound();

            // FindAllByPeriod is used only when AllowPeriodicActions approves the PeriodId;
            // otherwise just the requested application is processed.
            var applications = model.AllowPeriodicActions(userApplication.PeriodId)
                ? await _repository.UserApplication.FindAllByPeriod(userApplication.PeriodId.Value, true)
                : new[] { userApplication };

            foreach (var application in applications)
            {
                // Applications not in status Nowy are skipped without error, so repeating the
                // request on an already handled period changes nothing.
                if (application.Status != ApplicationStatus.Nowy)
                    continue;

                var definition = _applicationCache.GetCache().First(c => c.Id == application.ApplicationId);
                // Access is checked against the acceptation definition derived from the
                // application, while accepting checks the plain definition.
                var acceptationDefinition = GetAcceptationApplicationDefinition(application, definition);
                // A failed check returns BadRequest mid-loop; applications processed earlier in
                // the loop have already been committed and stay changed.
                if (!UserApplicationAcceptanceAccessHelper.AcceptDeputyAccess(application, acceptationDefinition, CanApplicationAcceptDeputyAdmin(), UserId))
                    return BadRequest();

                // RejectDeputy and SendEmails only stage changes; the Commit after them persists
                // each application separately, and the cache reload refreshes that single id.
                _repository.UserApplication.RejectDeputy(application, UserId, model.Note, fromEmail);
                _repository.UserApplication.SendEmails(application, definition, model.Note, model.AllowPeriodicActions(userApplication.PeriodId),
                    new[] { UserApplicationEmailType.Delegates });
                await _repository.Commit();
                await _userApplicationCache.LoadByCondition(a => a.Id == application.Id, _context, true);

                // The owner is reloaded from the user repository and written into the user cache
                // after each rejection.
                var owner = await _applicationUserRepository.FindByIdAsync(application.OwnerId, true);
                _cache.UpdateOrCreateUser(owner);
            }

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpPut("acceptDeputy/{id}")]
        public async Task<IActionResult> AcceptDeputyApplication(int id, [FromBody] ApplicationChangeStatusViewModel model, bool fromEmail = false)
        {
            // Mirrors the rejection flow: same period expansion, Nowy-only processing and per-item
            // commit and cache reload.
            var userApplication = await _repository.UserApplication.Find(id, true);
            if (userApplication == null)
                return NotFound();

            var applications = model.AllowPeriodicActions(userApplication.PeriodId)
                ? await _repository.UserApplication.FindAllByPeriod(userApplication.PeriodId.Value, true)
                : new[] { userApplication };

            foreach (var application in applications)
            {
                if (application.Status != ApplicationStatus.Nowy)
                    continue;

                var definition = _applicationCache.GetCache().First(c => c.Id == application.ApplicationId);
                // The check here returns BadRequest; AcceptDeputy repeats it but silently does
                // nothing when it fails.
                if (!UserApplicationAcceptanceAccessHelper.AcceptDeputyAccess(application, definition, CanApplicationAcceptDeputyAdmin(), UserId))
                    return BadRequest();

                await AcceptDeputy(application, definition, model, fromEmail);
                await _repository.Commit();
                await _userApplicationCache.LoadByCondition(a => a.Id == application.Id, _context, true);
            }

            return Ok();
        }

        /// <summary>
        /// Stages the deputy acceptance and queues WaitingAccept emails without committing; the
        /// caller must call Commit afterwards.
        /// </summary>
        private async Task AcceptDeputy(UserApplication application, ApplicationBase definition, ApplicationChangeStatusViewModel model, bool fromEmail = false)
        {
            if (!UserApplicationAcceptanceAccessHelper.AcceptDeputyAccess(application, definition, CanApplicationAcceptDeputyAdmin(), UserId))
                return;

            await _repository.UserApplication.DeputyAcceptance(application, UserId, model.Note, fromEmail);
            _repository.UserApplication.SendEmails(application, definition, model.Note, model.AllowPeriodicActions(application.PeriodId),
                new[] { UserApplicationEmailType.WaitingAccept });
        }

        /// <summary>
        /// Cancels each listed application through CancelOwnApplication with the shared note.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpPut("cancel/range")]
        public async Task<IActionResult> CancelApplicationRange([FromBody] ApplicationChangeStatusViewModelRange model)
        {
            // A null or empty id list returns Ok at once.
            if (model.Ids == null || model.Ids.Count == 0)
                return Ok();

            foreach (var applicationId in model.Ids)
            {
                // An exception for one id is swallowed so the remaining ids are still processed,
                // and each handler's result is discarded, so the response does not say which ids
                // failed.
                try
                {
                    await CancelOwnApplication(applicationId, new ApplicationChangeStatusViewModel { Note = model.Note }, false, false);
                }
                catch
                {
                }
            }

            return Ok();
        }

        /// <summary>
        /// Rejects each listed id through RejectApplication with the shared note, ignoring per-item
        /// failures.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpPut("reject/range")]
        public async Task<IActionResult> RejectApplicationRange([FromBody] ApplicationChangeStatusViewModelRange model)
        {
            if (model.Ids == null || model.Ids.Count == 0)
                return Ok();

            foreach (var applicationId in model.Ids)
            {
                try
                {
                    await RejectApplication(applicationId, new ApplicationChangeStatusViewModel { Note = model.Note }, false, false);
                }
                catch
                {
                }
            }

            return Ok();
        }

        /// <summary>
        /// Final-accepts each listed id through AcceptApplicationFinal with the shared note,
        /// ignoring per-item failures.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpPut("accept-final/range")]
        public async Task<IActionResult> AcceptFinalApplicationRange([FromBody] ApplicationChangeStatusViewModelRange model)
        {
            if (model.Ids == null || model.Ids.Count == 0)
                return Ok();

            foreach (var applicationId in model.Ids)
            {
                try
                {
                    await AcceptApplicationFinal(applicationId, false, new ApplicationChangeStatusViewModel { Note = model.Note }, false);
                }
                catch
                {
                }
            }

            return Ok();
        }

        /// <summary>
        /// Accepts each listed id through AcceptApplicationPut with the shared note, ignoring
        /// per-item failures.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpPut("accept/range")]
        public async Task<IActionResult> AcceptApplicationRange([FromBody] ApplicationChangeStatusViewModelRange model)
        {
            if (model.Ids == null || model.Ids.Count == 0)
                return Ok();

            foreach (var applicationId in model.Ids)
            {
                try
                {
                    await AcceptApplicationPut(applicationId, new ApplicationChangeStatusViewModel { Note = model.Note }, false, false);
                }
                catch
                {
                }
            }

            return Ok();
        }
    }
}
