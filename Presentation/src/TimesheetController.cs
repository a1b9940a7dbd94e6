/*
 * Handles employee timesheets: saving attendance schedules, reading a timesheet for oneself or,
 * with permission, for another user, and adding values to the work-time schedule dictionary. Each
 * call is scoped to the inherited GuidCompanyId and hands its work to a repository, while the unit
 * of work commits writes.
 */
using System;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Controllers.ViewModels;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Timesheet;
using Application.Core.Services;
using Domain.WorkTimes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Domain.Common;
using Application.Core.Solid.WorkTimeSchedule;
using Application.Controllers.Resources;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/[controller]")]
    public class TimesheetController : CoreController
    {
        private readonly ITimesheetRepository _timesheetRepository;
        private readonly IWorkTimeRepository _workTimeRepository;

        private readonly IUnitOfWork _unitOfWork;
        private readonly IWorkTimeScheduleRepository _workTimeScheduleRepository;

        public TimesheetController(ITimesheetRepository timesheetRepository,
            IWorkTimeRepository workTimeRepository, 
            IUnitOfWork unitOfWork, IWorkTimeScheduleRepository workTimeScheduleRepository)
        {
            _timesheetRepository = timesheetRepository;
            _workTimeRepository = workTimeRepository;

            _unitOfWork = unitOfWork;
            _workTimeScheduleRepository = workTimeScheduleRepository;
        }

        /// <summary>
        /// Endpoint dotyczący zapisu obecności pracownika.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> SaveWorkTimeSchedule([FromBody] WorkTimeScheduleCreateModel model)
        {
            // The schedule is added first and then committed by CompleteAsync, which also receives
            // model.Id and the WORK_TIME cache type; the endpoint answers 204 with no body.
            await _workTimeRepository.AddSchedule(model, GuidCompanyId);
            await _unitOfWork.CompleteAsync(model.Id, CacheType.WORK_TIME);
            return NoContent();
        }

        /// <summary>
        /// Pobiera pojedyczy arkusz pracownika.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> GetTimeSheet([FromQuery] DateOnly? day, [FromQuery] string userId)
        {
            // A missing userId, or the caller's own id, reads the caller's timesheet. Only a
            // different id needs the extra permission check, and failing that check returns 401.
            if (userId is not null && UserId != userId)
            {
                // By pobra arkusz innego uytkownika naley posiada uprawnienie!
                if (!CanViewAnotherUsersTimesheet())
                    return Unauthorized();
            }

            // A null day is passed unchanged to the repository.
            var result = await _timesheetRepository.Get(userId ?? UserId, GuidCompanyId, day);
            return Ok(result);
        }

        [HttpPost("dictionary/element")]
        public async Task<IActionResult> CreateNewWorkTimeDictionaryElement([FromBody] WorkTimeScheduleCreateDictionaryElementModel model)
        {
            var result = await _workTimeScheduleRepository.CreateNewWorkTimeScheduleDictionaryValue(GuidCompanyId, model);
            // A failed result returns 400 with its errors under an error property; otherwise the
            // endpoint returns 200 with the created value.
            if (result.Failed)
                return BadRequest(new {error = result.Errors});

            return Ok(result.Value);
        }
    }
}
