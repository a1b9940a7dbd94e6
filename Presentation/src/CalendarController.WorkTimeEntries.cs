/*
 * Exposes HTTP endpoints for work-time (rcp) entries, schedule changes and the company's overtime
 * export configuration on the calendar controller. Creating sends one create command per target
 * user and then attaches schedule elements to each new entry id. Validation checks each target
 * user for calendar conflicts and checks the caller's location, collecting issue codes instead of
 * failing the request. Removal deletes the entry and its linked applications, commits, then
 * publishes an export event, evicts caches and recalculates overtime. The remaining endpoints
 * mostly forward to mediator requests or repository work.
 */
using Application;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Core.Solid.Response;
using Application.CaApplication.PatternPeriods.Commands;
using Application.CaApplication.PatternPeriods.Queries;
using Application.CaApplication.WorkTimes.Queries.GetWorkTimes;
using Application.DomainExtensions;
using Application.Mapping.New;
using Domain;
using Domain.Enums;
using Domain.Helpers;
using Domain.WorkTimes;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Primitives;
using System.Globalization;
using System.Security.Claims;
using Application.Controllers.Resources;
using Application.Core.Repositories;
using Application.CaApplication.WorkTimes.Commands.CreateWorkTime;
using Application.CaWebAPI.Resources;
using Microsoft.Extensions.Logging;
using Domain.Common;
using Application.Core.BackgroundTasks;
using IBackgroundWorkTimeModel = Application.Core.Repositories.Calendar.IBackgroundWorkTimeModel;
using Application.CaApplication.WorkTimeSchedules.Commands.UpdateWorkTimeSchedule;

namespace Presentation.Controllers
{
    public partial class CalendarController : CoreController
    {
        [Authorize(Policy = AuthRoles.CanCalendarWorkTimeCreate)]
        [HttpPost("rcp")]
        public async Task<IActionResult> Create([FromBody] WorkTimeCreateViewModel model)
        {
            // An invalid model returns 400 with the model state message before any target users
            // are resolved.
            if (!ModelState.IsValid)
                return BadRequest(ModelState.GetMessage());

            var ids = new List<string>();
            // With the workers-create permission the listed users are targeted, falling back to
            // the caller when the list is null or empty; without it only the caller is targeted
            // whatever the request lists. For example, UserIds ["a","b"] creates two entries with
            // the permission and one for the caller without it.
            if (CanCalendarWorkTimeWorkersCreate())
            {
                if (model.UserIds is { Count: > 0 })
                    ids.AddRange(model.UserIds);
                else
                    ids.Add(UserId);
            }
            else
            {
                ids.Clear();
                ids.Add(UserId);
            }

            // The resolved list replaces what the client sent on the model.
            model.UserIds = ids;

            foreach (var id in ids)
            {
                var command = new CreateWorkTimeCommand()
                {
                    Day = model.Date.ToDateTime(),
                    EndDate = model.Exit?.ToDateTime(),
                    StartDate = model.Entrance?.ToDateTime(),
                    Latitude = model.Latitude,
                    Longitude = model.Longitude,
                    Origin = WorkTimeOrigin.Panel,
                    TimeType = model.TimeType,
                    UserId = id,
                };

                // The schedule update needs the id returned by the create command, so the two
                // sends must stay in this order for each user; users are processed one after
                // another.
                var worktimeId = await Mediator.Send(command);
                await Mediator.Send(new UpdateWorkTimeScheduleCommand
                {
                    WorkTimeId = worktimeId,
                    WorkTimeScheduleElements = model.WorkTimeScheduleElements.ToList()
                });
            }
            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanCalendarWorkTime)]
        [HttpPost("rcp/validate")]
        public async Task<IActionResult> ValidateRcpDate([FromBody] WorkTimeUpdateViewModel model)
        {
            var ids = new List<string>();
            // As in Create, the caller is targeted when the permission is missing or the list is
            // null or empty.
            if (CanCalendarWorkTimeWorkersCreate() && model.UserIds is { Count: > 0 })
                ids.AddRange(model.UserIds);
            else
                ids.Add(UserId);

            var companyId = GuidCompanyId;
            var date = model.Date.ToDateTime();
            var entrance = model.Entrance.ToDateTime();
            var exit = model.Exit.ToDateTime();

            // Problems are reported as issue codes inside a 200 response rather than as error
            // status codes.
            var result = new RcpValidationResult();

            // A missing entrance ends validation with a single issue and no conflict or location
            // checks, and CanCreate is never set on this path.
            if (entrance is null)
            {
                result.Issues.Add(new RcpValidationIssue { Code = "INVALID_ENTRANCE" });
                return Ok(result);
            }

            foreach (var id in ids)
            {
                // The same date is passed as event start and end, so the conflict check covers
                // that one day, with entrance and exit as the time bounds.
                if (!_conflictManager.CanCreateEvent(companyId, new CalendarEventConflictModel
                {
                    Type = ValidatorType.Users,
                    UserId = id,
                    EventId = model.Id,
                    EventStart = date,
                    EventEnd = date,
                    StartTime = entrance,
                    EndTime = exit
                }))
                {
                    // One COLLISION issue is added per conflicting user, so the same code can
                    // appear several times.
                    result.Issues.Add(new RcpValidationIssue { Code = "COLLISION" });
                }

                // Location is validated only for the caller's own id, using the request
                // coordinates.
                if (id == UserId)
                {
                    // Any status other than the two handled cases adds no issue.
                    switch (await _workTimeRepository.ValidateUserLocation(id, companyId, model.Latitude, model.Longitude))
                    {
                        case LocationValidationStatus.CoordinatesRequired:
                            result.Issues.Add(new RcpValidationIssue { Code = "COORDINATES_REQUIRED" });
                            break;
                        case LocationValidationStatus.NotAllowed:
                            result.Issues.Add(new RcpValidationIssue { Code = "LOCATION_NOT_ALLOWED" });
                            break;
                    }
                }
            }

            // Creation is allowed only when no conflict or location check added an issue.
            result.CanCreate = result.Issues.Count == 0;

            return Ok(result);
        }

        [Authorize(Policy = AuthRoles.CanCalendarWorkTime)]
        [HttpDelete("rcp/{id}")]
        public async Task<IActionResult> Remove(int id)
        {
            // Applications and the user's foreign ids are loaded eagerly because both are read
            // again after the entry is removed and committed.
            var workTime = await _context.WorkTimes
                .Include(c => c.Applications)
                .Include(x => x.User).ThenInclude(x => x.ForeignIds)
                .FirstOrDefaultAsync(c => c.Id == id);

            if (workTime is null)
                return NotFound();

            // An entry belonging to another company returns 403 rather than 404.
            if (workTime.CompanyId != GuidCompanyId)
                return Forbid();

            if (!_calendarRepository.CanRemoveUserRcp(UserId, workTime.UserId, GuidCompanyId))
                return Forbid();

            // Captured before removal; the export step below reads it after the commit.
            var foreignIds = workTime.User.ForeignIds;
            if (workTime.Applications.Count > 0)
                _context.UserApplications.RemoveRange(workTime.Applications);

            _context.WorkTimes.Remove(workTime);
            await _repository.Commit();

            // The export event is published only when the user has foreign ids and the
            // configuration section exists, and only the foreign id for the current company is
            // used; the timestamp is LastModified, or Created when that is null.
            if (foreignIds.Count > 0 && _configuration.GetSection("DeleteSynchronizedRcpPath").Exists())
            {
                var foreignId = foreignIds.FirstOrDefault(x => x.CompanyId == GuidCompanyId);
                var day = workTime.Day;

                if (foreignId is not null)
                    await _mediator.Publish(new WorkTimeRemovedExportEvent(foreignId.ForeignId, workTime.LastModified ?? workTime.Created, day));
            }

            // The applications are still held in memory after the commit, so their ids can be
            // collected here for cache eviction.
            if (workTime.Applications.Count > 0)
            {
                List<int> userApplicationIds = workTime.Applications.Select(c => c.Id).ToList();
                await _userApplicationCache.RemoveFromCacheRange(userApplicationIds);
            }

            await _workTimeCache.RemoveFromCache(workTime.Id);
            // Overtime for the entry's day is recalculated only when the owner's cached
            // permissions allow automatic calculation for that company.
            if (_cache.Find(workTime.UserId).CanCalendarWorkTimeOvertimeAutoCalculate(workTime.CompanyId))
            {
                await _overtimeManager.CalculateDay(workTime.Day, workTime.UserId, workTime.CompanyId);
            }
            return NoContent();
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpPost("import")]
        public async Task ImportWorkTimes([FromBody] ICollection<BackgroundWorkTimeModel> workTimes)
        {
            // Each posted model is cast to the repository's interface type before the list is
            // handed over with the company id.
            await _workTimeRepository.RunBackgroundTask(workTimes.Cast<IBackgroundWorkTimeModel>().ToList(), GuidCompanyId);
        }

        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpGet("close-business-workTimes")]
        public async Task CloseBusinessWorkTimes()
        {
            await _workTimeRepository.CloseBusinessEntrances();
        }

        [Authorize(Policy = AuthRoles.CanCalendarScheduleCreate)]
        [HttpPost("change-schedules")]
        public Task<IActionResult> ChangeSchedules([FromBody] ChangeSchedulesCommand command, CancellationToken cancellationToken)
        {
            return FromResultAsync(Mediator.Send(command, cancellationToken));
        }

        /// <summary>
        /// Shares the name ChangeSchedules with the method above; the route and command type tell
        /// them apart.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanCalendarScheduleCreate)]
        [HttpPost("copy-schedules")]
        public Task<IActionResult> ChangeSchedules([FromBody] CopySchedulesCommand command, CancellationToken cancellationToken)
        {
            return FromResultAsync(Mediator.Send(command, cancellationToken));
        }

        [Authorize]
        [HttpGet("recent-schedules")]
        public Task<IActionResult> GetRecentSchedules([FromQuery] int count, CancellationToken cancellationToken)
        {
            // Recent schedules are looked up for the caller's own user id with the requested
            // count.
            return FromResultAsync(Mediator.Send(new GetRecentSchedulesQuery(count, UserId), cancellationToken));
        }

        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpPut("configuration/overtime/export")]
        public async Task<IActionResult> SetUserApplicationOvertimeExportConfiguration(
            [FromBody] List<UserApplicationOvertimeExportConfigurationDto> cfg)
        {
            // The company's configurations are replaced wholesale: every existing row is removed
            // and the posted ones added, then saved in a single SaveChangesAsync call, so an empty
            // body clears them all.
            List<UserApplicationOvertimeExportConfiguration> configurations = await _context.UserApplicationOvertimeExportConfigurations
                .Where(x => x.CompanyId == GuidCompanyId)
                .ToListAsync();
            _context.RemoveRange(configurations);
            _context.AddRange(cfg.Select(x => x.ToDomain(GuidCompanyId)));
            await _context.SaveChangesAsync();

            return Ok();
        }

        [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
        [HttpGet("configuration/overtime/export")]
        public async Task<IActionResult> GetUserApplicationOvertimeExportConfiguration()
        {
            List<UserApplicationOvertimeExportConfigurationDto> configurations = await _context.UserApplicationOvertimeExportConfigurations
                .Where(x => x.CompanyId == GuidCompanyId)
                .ProjectToDto()
                .OrderBy(x => x.Order)
                .ToListAsync();

            // No rows gives 204, and a single row with a null Order is returned as a lone object;
            // otherwise the ordered list is returned, so a single row with Order 3 still comes
            // back as a one-element list.
            return configurations.Count switch
            {
                0 => NoContent(),
                1 when configurations[0].Order is null => Ok(configurations[0]),
                _ => Ok(configurations)
            };
        }

        /// <summary>
        /// Shifts the time one minute forward before converting; a null input yields null.
        /// </summary>
        private static UnixTimestamp? GetUnixTimestampFromNullableDateTime(DateTime? entrance)
        {
            return entrance?.AddMinutes(1).ToUnixTimestamp();
        }
    }
}
