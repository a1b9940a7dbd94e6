/*
 * Serves the work-time schedule endpoints under api/WorkTimeSchedule. Reads go either through
 * Mediator queries or straight to the injected manager and repositories. Each write stages its
 * change through one repository or configuration call, then calls _unitOfWork.CompleteAsync, so
 * nothing is saved until that second step succeeds. Company and user scope come from the inherited
 * GuidCompanyId and UserId. The class-level [Authorize] requires a signed-in caller on every
 * action, and most actions add a named policy on top.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.WorkTimeSchedule;
using Application.CaApplication.WorkTimeSchedules.Queries.GetWorkTimeScheduleTPI;
using Application.CaApplication.WorkTimeSchedules.Queries.GetWorkTimeSchedulesReport;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Data.ResponseModel;
using MailKit.Search;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Presentation.Controllers
{
    /// <summary>
    /// This requirement applies to every action, so endpoints that carry only a bare [Authorize]
    /// still reject anonymous callers.
    /// </summary>
    [Authorize]
    [Route("api/[controller]")]
    public class WorkTimeScheduleController : CoreController
    {
        private readonly IWorkTimeRepository _workTimeRepository;
        private readonly IWorkTimeScheduleDxManager _scheduleDxManager;
        private readonly IWorkTimeScheduleConfigurationRepository _scheduleConfigurationRepository;
        private readonly IWorkTimeScheduleRepository _workTimeScheduleRepository;
        /// <summary>
        /// Commits the changes staged by the repositories; each write endpoint calls it after its
        /// repository call, not before.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        public WorkTimeScheduleController(IWorkTimeRepository workTimeRepository, IWorkTimeScheduleDxManager scheduleDxManager, IWorkTimeScheduleConfigurationRepository scheduleConfigurationRepository, IWorkTimeScheduleRepository workTimeScheduleRepository, IUnitOfWork unitOfWork)
        {
            _workTimeRepository = workTimeRepository;
            _scheduleDxManager = scheduleDxManager;
            _scheduleConfigurationRepository = scheduleConfigurationRepository;
            _workTimeScheduleRepository = workTimeScheduleRepository;
            _unitOfWork = unitOfWork;
        }

        [Authorize]
        [HttpGet("tpi")]
        public async Task<ICollection<WorkTimeScheduleTpiBrief>> GetTpiReport()
        {
            // The query carries no parameters, so the handler decides the scope from its own
            // context, and the collection is returned as the response body.
            return await Mediator.Send(new GetWorkTimeScheduleTpiQuery());
        }

        [Authorize(Policy = PolicyTypes.My82Rights._391_DataDefinitions)]
        [HttpGet("report")]
        public async Task<IActionResult> GetWorkTimeScheduleReport([FromQuery] GetWorkTimeSchedulesReportQuery query)
        {
            // The query object is bound from the query string, and the handler's result is
            // returned unchanged inside a 200 response.
            var data = await Mediator.Send(query);

            return Ok(data);
        }

        [Authorize(Policy = PolicyTypes.My82Rights._391_DataDefinitions)]
        [HttpGet("{workTimeId}")]
        public async Task<IActionResult> GetByWorkTimeId(int workTimeId)
        {
            // No not-found branch exists here; whatever MapToDxModel returns for the id is wrapped
            // in Ok.
            var resource = await _scheduleDxManager.MapToDxModel(workTimeId);

            return Ok(resource);
        }


        [Authorize(Policy = PolicyTypes.My82Rights._391_DataDefinitions)]
        [HttpPut]
        public async Task<IActionResult> UpdateByWorkTimeId([FromBody] WorkTimeUpdateViewModel model)
        {
            // Only the schedules of the given work time are updated here, as the repository
            // method's scope; the commit below makes them persistent.
            await _workTimeRepository.UpdateSchedulesOnly(model);
            // Unlike the other writes, this commit passes the work-time id and
            // CacheType.Settlements rather than using the parameterless overload.
            await _unitOfWork.CompleteAsync(model.Id, CacheType.Settlements);
            return Ok();
        }



        [Authorize(Policy = PolicyTypes.My82Rights._391_DataDefinitions)]
        [HttpGet("dx/columns")]
        public async Task<IActionResult> GetDxColumns([FromQuery] string? requestedUserId)
        {
            // When requestedUserId is absent, the caller's own UserId is used for both user
            // arguments, so a plain GET returns the caller's own columns.
            var result = await _scheduleDxManager.GetDxColumns(GuidCompanyId, UserId, requestedUserId ?? UserId);

            return Ok(result);
        }

        [Authorize]
        [HttpGet("configuration/projects")]
        public async Task<IEnumerable<Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfigurationProjects.ProjectBrief>> GetProjects()
        {
            // Only the bare [Authorize] guards this endpoint, so any signed-in user can list these
            // projects.
            return await Mediator.Send(new Application.CaApplication.WorkTimeScheduleConfigurations.Queries.GetWorkTimeScheduleConfigurationProjects.GetWorkTimeScheduleConfigurationProjectsQuery());
        }

        [Authorize(Policy = PolicyTypes.EmployeesHours._124_AssigmentOfScheduleToHours)]
        [HttpPut("dx/range")]
        public async Task<IActionResult> RangeUpdate([FromBody] WorkTimeScheduleRangeUpdateResource resource)
        {
            // One set of schedule items is applied to every work-time id in the request, scoped to
            // the caller's company, and the single commit below saves them together.
            await _workTimeScheduleRepository.AssignScheduleToWorkTimeRange(resource.WorkTimeIds, resource.Items, GuidCompanyId);
            await _unitOfWork.CompleteAsync();
            return Ok();
        }

        [Authorize(Policy = PolicyTypes.EmployeesHours._121_TemplateAndAssigment)]
        [HttpGet("dx")]
        public async Task<IActionResult> GetDxTable()
        {
            // The table is built for the calling user within their company, with no
            // client-supplied filter.
            var source = await _workTimeScheduleRepository.GetByStructureSettlementDxModels(UserId, GuidCompanyId);

            return Ok(source);
        }

        [Authorize(Policy = PolicyTypes.My82Rights._84_ListOfSettlementTime)]
        [HttpPut("pattern")]
        public async Task<IActionResult> UpdatePattern([FromBody] UpdateWorkTimeSchedulePatternDto model)
        {
            // Returns 400 with the validation errors before the repository is touched, so an
            // invalid pattern stages nothing.
            if (!ModelState.IsValid)
                return BadRequest(ModelState);

            // Unlike CreatePattern, no company id is passed, so the update is located by the DTO's
            // own contents.
            await _scheduleConfigurationRepository.UpdatePattern(model);
            await _unitOfWork.CompleteAsync();
            return Ok();
        }

        [Authorize(Policy = PolicyTypes.My82Rights._84_ListOfSettlementTime)]
        [HttpPost("pattern")]
        public async Task<IActionResult> CreatePattern([FromBody] CreateWorkTimeSchedulePatternDto model)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState);

            // A new pattern is bound to the caller's company.
            await _scheduleConfigurationRepository.CreatePattern(model, GuidCompanyId);
            await _unitOfWork.CompleteAsync();
            return Ok();
        }

        [Authorize]
        [HttpGet("pattern")]
        public async Task<IActionResult> GetPatterns()
        {
            // Any signed-in user may read the company's patterns, while changing them needs the
            // settlement-time-list policy.
            var source = await _scheduleConfigurationRepository.GetPatternsDto(GuidCompanyId);
            return Ok(source);
        }

        [Authorize(Policy = PolicyTypes.My82Rights._84_ListOfSettlementTime)]
        [HttpDelete("pattern/{id}")]
        public async Task<IActionResult> RemovePattern(int id)
        {
            // The pattern is looked up by id alone, without the company id.
            await _scheduleConfigurationRepository.RemovePattern(id);
            await _unitOfWork.CompleteAsync();
            return Ok();
        }

        [Authorize(Policy = PolicyTypes.My82Rights._84_ListOfSettlementTime)]
        [HttpPost("configuration")]
        public async Task<IActionResult> CreateOtUpdateConfiguration([FromBody] WorkTimeScheduleConfigurationDto model)
        {
            // The repository decides whether the DTO creates or updates a configuration for the
            // caller's company; this method never branches on it.
            await _scheduleConfigurationRepository.CreateOrUpdateConfiguration(model, GuidCompanyId);
            await _unitOfWork.CompleteAsync();
            return Ok();
        }


        [Authorize(Policy = PolicyTypes.My82Rights._84_ListOfSettlementTime)]
        [HttpPut("configuration/order")]
        public async Task<IActionResult> UpdateApplicationOrder([FromBody] List<int> ids)
        {
            // The id list is passed in the order it arrived, together with the caller's company,
            // then committed.
            await _scheduleConfigurationRepository.ReorderConfiguration(ids, GuidCompanyId);
            await _unitOfWork.CompleteAsync();
            return Ok();
        }
    }
}
