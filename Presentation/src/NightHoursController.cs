/*
 * Serves night-hour data for the current user and company, taken from INightHoursManager. That
 * data is offered as a DevExtreme grid source and as an export history. The export action takes
 * ids the client selected in the grid and matches them against the same per-user structure. It
 * then queues the work-time ids found under the matching rows. Night-hour configuration for the
 * company is read from the cache manager and written back through the night hours manager.
 */
using Application.Core.Authorization;
using Application.Core.Helpers;
using Application.Core.Solid.Cache;
using Application.Core.Solid.NightHours;
using Application.DevExtreme;
using DevExtreme.AspNet.Data;
using Domain.Helpers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    public class NightHoursController : CoreController
    {
        private readonly INightHoursManager _nightHoursManager;
        private readonly ICacheManager _cacheManager;

        public NightHoursController(INightHoursManager nightHoursManager,
            ICacheManager cacheManager)
        {
            _nightHoursManager = nightHoursManager;
            _cacheManager = cacheManager;
        }

        [Authorize(Policy = AuthRoles.CanSettlementsNightHours)]
        [HttpGet("dx/export-history")]
        public IActionResult GetExportHistory([FromQuery(Name = "id")] string cacheId)
        {
            // The cache id comes from the "id" query parameter and is scoped by the current user
            // and company.
            var source = _nightHoursManager.GetExportHistory(cacheId, UserId, GuidCompanyId).ToList();
            return Ok(source);
        }

        [Authorize(Policy = AuthRoles.CanSettlementsNightHours)]
        [HttpGet("dx")]
        public IActionResult GetDxTable(DataSourceLoadOptions loadOptions)
        {
            // Passes the Day and Id member names to DxSettings before DataSourceLoader applies the
            // request's filtering, sorting and paging.
            DxSettings.DxFillLoadOptions(loadOptions, false, nameof(NightHourDxModel.Day), true, nameof(NightHourDxModel.Id));

            // Data is rebuilt for each request from the user's and company's structure and then
            // mapped to the grid model.
            var cacheNightHours = _nightHoursManager.GetByStructure(UserId, GuidCompanyId);
            var dxModel = _nightHoursManager.MapToDxModel(cacheNightHours);

            var dxResult = DataSourceLoader.Load(dxModel, loadOptions);
            return Ok(dxResult);
        }

        [Authorize(Policy = AuthRoles.CanSettlementsNightHoursActions)]
        [HttpPost("dx")]
        public async Task<IActionResult> Export([FromBody] NightHoursDxExportModel model)
        {
            var cacheModel = _nightHoursManager.GetByStructure(UserId, GuidCompanyId);
            // Only ids present in the user's own structure count; unknown ids are dropped
            // silently. The work-time ids of every matching row are flattened into one list, so
            // two selected rows with 3 and 2 work times enqueue 5 ids.
            var notFilteredOutIds = cacheModel.Where(c => model.Ids.Contains(c.Id)).SelectMany(c => c.WorkTimes.Select(w => w.WorkTimeId));
            await _nightHoursManager.ExportEnqueue(notFilteredOutIds.ToList());
            // Answers 204 even when no ids matched and an empty list was queued.
            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
        [HttpGet("configuration")]
        public IActionResult ConfigurationGetNightHours()
        {
            // Takes the first cached configuration for the current company. When there is none,
            // Ok(null) is sent, which ASP.NET Core answers with 204 by default.
            var configurations = _cacheManager.NightHoursConfigurationCache
                .GetCache()
                .Where(c => c.CompanyId == GuidCompanyId)
                .Select(c => new
                {
                    Start = c.Start.ToShortTime(),
                    End = c.End.ToShortTime(),
                    ExportType = c.ExportType,
                    HrElementMapping = c.DefinitionElementConfig,
                })
                .FirstOrDefault();
            return Ok(configurations);
        }

        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpPut("configuration")]
        public async Task<IActionResult> ConfigurationSetNightHours([FromBody] NightHoursUpdateModelModel model)
        {
            // The update model is tied to the caller's company, not to any company value the
            // client might send.
            var cacheModel = NightHoursConfigurationCacheModel.CreateUpdateModel(model, GuidCompanyId);

            await _nightHoursManager.UpdateConfiguration(cacheModel);

            return Ok();
        }
    }
}
