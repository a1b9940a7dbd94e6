/*
 * Serves calendar and RCP (work-time recording) endpoints for the caller's current company
 * (GuidCompanyId) and user (UserId): application statistics, schedule resends, the calendar table,
 * smart entrance and exit, locations and company RCP settings. Most actions hand straight off to a
 * repository, the cache manager or a MediatR request. Smart entrance and exit follow a fixed
 * order: the repository creates or closes the entry, related applications are created,
 * CompleteAsync commits and refreshes the listed caches, and only then is a follow-up entry sent
 * as a command. EmptyRcpMerge is the shared helper that folds half-open RCP entries into complete
 * ones before they are shown.
 */
namespace Presentation.Controllers
{
    using Application;
    using Application.Controllers.Resources;
    using Application.Core;
    using Application.Core.Authorization;
    using Application.Core.Container;
    using Application.Core.Models.Dto;
    using Application.Core.Repositories.Calendar;
    using Application.Core.Repositories.Overtimes;
    using Application.Core.Solid.Cache;
    using Application.CaApplication.Calendar.Queries;
    using Application.CaApplication.WorkTimes.Commands.CreateWorkTime;
    using Application.CaApplication.WorkTimes.Commands.MergeWorkTime;
    using Application.CaApplication.PatternPeriods.Commands.ResendPatternsToErp;
    using Application.DomainExtensions;
    using Domain;
    using Domain.Common;
    using Domain.Enums;
    using Domain.WorkTimes;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.EntityFrameworkCore;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Extensions.Logging;
    using Application.Abstractions;
    using MediatR;
    /// <summary>
    /// Available OnlyUp
    /// </summary>
    public partial class CalendarController : CoreController
    {
        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [Authorize(Policy = AuthRoles.CanApplication)]
        [HttpGet("widget/application-statistics")]
        public IActionResult GetApplicationStatistics()
        {
            // Only Id, Status and ErpStatus are projected, so the tally works on a small in-memory
            // list.
            var userApplicationsErpStatus = _userApplicationRepository.GetUserApplications(UserId, GuidCompanyId)
                .Select(a => new
                {
                    a.Id,
                    a.Status,
                    a.ErpStatus
                })
                .ToList();
            var rejected = 0;
            var accepted = 0;
            var pendingForApproval = 0;
            var cancelled = 0;
            var inProgress = 0;
            // Each application is counted at most once. Applications whose Status matches no case
            // and whose ErpStatus is not UsunieteZErp are not counted at all. For example, Nowy,
            // Odrzucony, and Zaakceptowany with ErpStatus UsunieteZErp give In progress 1,
            // Odrzucony 1, PobranyZErp 1 and Zaakceptowany 0.
            foreach (var userApplication in userApplicationsErpStatus)
            {
                // inny przypadek ma pierwszenstow niz status Accepted
                if (userApplication.ErpStatus == ErpStatus.UsunieteZErp)
                {
                    // The ErpStatus match is counted under the key PobranyZErp in the response.
                    pendingForApproval++;
                    continue;
                }
                switch (userApplication.Status)
                {
                    case ApplicationStatus.Nowy:
                    case ApplicationStatus.AkceptacjaPrzelozonego:
                    case ApplicationStatus.AkceptacjaZastepcy:
                        inProgress++;
                        break;
                    case ApplicationStatus.Odrzucony:
                        rejected++;
                        break;
                    case ApplicationStatus.Anulowany:
                        cancelled++;
                        break;
                    case ApplicationStatus.Zaakceptowany:
                        accepted++;
                        break;
                }
            }

            // Keys are fixed strings the client matches on. A zero count is still returned as an
            // entry.
            return Ok(new List<object>
            {
                new { Key = "PobranyZErp", Value = pendingForApproval },
                new { Key = "Zaakceptowany", Value = accepted},
                new { Key = "Odrzucony", Value = rejected },
                new { Key = "Anulowany", Value = cancelled },
                new { Key = "In progress", Value = inProgress }
            });
        }

        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [Authorize(Policy = AuthRoles.CanCalendarResendSchedulesToErp)]
        [HttpPost("schedule/resend")]
        public async Task<ActionResult> ResendSchedules([FromBody] ResendPatternsToErpCommand command)
        {
            // The command body is passed to its MediatR handler unchanged. A successful send
            // returns 204.
            await Mediator.Send(command);
            return NoContent();
        }

        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [Authorize(Policy = AuthRoles.CanCalendarScheduleCreate)]
        [HttpGet("schedule/resend/{id}")]
        public async Task<IActionResult> ResendPatternPeriod(string id)
        {
            // The Guid constructor throws FormatException for an id that is not a valid Guid.
            var guid = new Guid(id);
            var dbPatternPeriod = await _context.PatternPeriodApplicationUser.FirstOrDefaultAsync(c => c.Guid == guid);

            if (dbPatternPeriod == null)
            {
                return NotFound();
            }

            if (dbPatternPeriod.ErpStatus != ErpStatus.OczekiwanieNaWysylke)
            {
                return BadRequest();
            }

            dbPatternPeriod.ErpStatus = ErpStatus.OczekiwanieNaWysylke;
            // Listeners are notified before Commit, and both run only after the record is found
            // and its status check passes.
            await _calendarRepository.NotifyDayPatternListeners(GuidCompanyId);
            await _repository.Commit();
            return Ok();
        }

        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministration)]
        [HttpGet("table/default")]
        public async Task<IActionResult> CreateDefaultConfiguration()
        {
            // The default table configuration for the caller's company is generated by the
            // calendar repository. The action returns 204.
            await _calendarRepository.GenerateDefaultTableConfiguration(GuidCompanyId);
            return NoContent();
        }

        /// <summary>
        /// CalendarTableModal.jsx
        /// </summary>
        [Authorize(Policy = AuthRoles.CanCalendarTable)]
        [HttpPost("table/{year}/{month}")]
        public async Task<IActionResult> GetTableData(int year, short month, [FromBody] TableFilter filter, CancellationToken cancellationToken)
        {
            try
            {
                // Permission flags are evaluated from the caller's claims and passed to the query
                // handler, which decides what the table shows.
                var result = await _mediator.Send(new GetCalendarTableQuery
                {
                    Filter = filter,
                    Year = year,
                    Month = month,
                    Permissions = new TablePermissionSource
                    {
                        CanApplicationAccept = this.CanApplicationAccept(),
                        CanApplicationAcceptForce = this.CanApplicationAcceptForce(),
                        CanApplicationAcceptForceAdmin = this.CanApplicationAcceptForceAdmin(),
                        CanApplicationRemovedFromErp = this.CanApplicationRemovedFromErp(),
                        CanCalendarTableAdminView = this.CanCalendarTableAdminView(),
                        CanCalendarTableAllSchedules = this.CanCalendarTableAllSchedules(),
                        CanCalendarTableDepartmentSchedules = this.CanCalendarTableDepartmentSchedules()
                    }
                }, cancellationToken);
                return Ok(result);
            }
            catch (Exception e)
            {
                // Every exception becomes a logged warning and a 400 carrying its message. This
                // includes an OperationCanceledException raised through cancellationToken.
                _logger.LogWarning(e.Message);
                return BadRequest(e.Message);
            }
        }

        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [Authorize]
        [HttpPost("{year}/{month}/{day}")]
        public async Task<IActionResult> GetCalendarData(int year, short month, short day, [FromBody] CalendarFilterModel filter)
        {
            // Year, month, day and filter are passed unchanged to the query handler. The action
            // returns its events as they come.
            var events = await Mediator.Send(new GetCalendarDataQuery(year, month, day, filter));
            return Ok(events);
        }

        /// <summary>
        /// Folds entries that have only an entrance or only an exit into the user's complete
        /// entries. Returns either the input unchanged or a new list holding only userId's entries.
        /// </summary>
        private List<WorkTimeCacheModel> EmptyRcpMerge(List<WorkTimeCacheModel> filteredRcp, string userId)
        {
            //merge rcp z takimi godzinami w jeden okres
            var workTimes = filteredRcp.Where(c => c.UserId == userId)
                .Where(c => c.Entrance != null && c.Exit != null)
                .ToList();

            // Entries missing either end are the ones to fold into the complete list built above.
            var emptyTimes = filteredRcp.Where(c => c.UserId == userId)
                .Where(c => c.Entrance == null || c.Exit == null)
                .ToList();

            // When the two counts are equal, nothing is merged and the whole input is returned as
            // given. This covers the case of no entries at all, and the list then still holds
            // other users' entries.
            if (emptyTimes.Count == workTimes.Count)
            {
                return filteredRcp;
            }
            foreach (var rcp in emptyTimes)
            {
                if (rcp.Entrance == null)
                {
                    // An entry with only an exit extends the first complete entry whose exit is
                    // earlier and whose type matches. For example, Work 08:00–12:00 and an
                    // exit-only Work entry at 16:00 become 08:00–16:00. Otherwise the entry is
                    // kept as it is.
                    var time = workTimes.FirstOrDefault(c => c.Exit < rcp.Exit);
                    if (time != null && time.TimeType == rcp.TimeType)
                    {
                        time.Exit = rcp.Exit;
                    }
                    else
                    {
                        workTimes.Add(rcp);
                    }

                }
                // This is a separate if, not an else, so an entry missing both ends is checked in
                // both branches.
                if (rcp.Exit == null)
                {
                    // An entry with only an entrance pulls back the entrance of the last complete
                    // entry that starts later and matches its type. For example, entrance-only
                    // Work at 13:00 and Work 14:00–16:00 become 13:00–16:00.
                    var time = workTimes.LastOrDefault(c => c.Entrance > rcp.Entrance);
                    if (time != null && time.TimeType == rcp.TimeType)
                    {
                        time.Entrance = rcp.Entrance;
                    }
                    else
                    {
                        workTimes.Add(rcp);
                    }
                }
            }
            // Sorted by entrance, then exit. A null Entrance sorts before any value.
            return workTimes.OrderBy(x => x.Entrance).ThenBy(x => x.Exit).ToList();
        }


        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [Authorize]
        [HttpGet("attendance-list/card")]
        public async Task<GetAttendanceListResponse> GetAttendanceList()
        {
            // Returns the attendance list for the current moment, passing 50 as the last argument.
            return await _calendarRepository.GetAttendanceList(UserId, GuidCompanyId, DateTime.Now, 50);
        }

        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [Authorize]
        [HttpGet("users-lookup/card")]
        public IActionResult GetUsersLookup()
        {
            // Lookup data for the caller's company and the caller, built by the calendar
            // repository.
            return Ok(_calendarRepository.GetUsersLookupResource(GuidCompanyId, UserId));
        }
        /// <summary>
        /// get rcp owner Id 
        /// Available OnlyUp
        /// Works without any claim. if not then use [Authorize]
        /// </summary>
        [Authorize]
        [HttpGet("workTime/owner/{workTimeId}")]
        public IActionResult GetWorkTimeOwnerId(int workTimeId)
        {
            // First throws when workTimeId is not in the work-time cache, so an unknown id does
            // not yield a 404.
            var ownerId = _cacheManager.WorkTimeCache.GetCache().First(c => c.Id == workTimeId).UserId;
            return Ok(ownerId);
        }

        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [HttpGet("rcp/smart-entrance/tolerance/{type}")]
        public async Task<IActionResult> CanCreateSmartEntrance(WorkTimeType type)
        {
            // Checks whether an entrance of this type is allowed now under the company's
            // tolerance. The client calls this before CreateSmartEntrance.
            var canCreateDayTimeType = await _workTimeRepository.CanEntranceSmartTolerance(GuidCompanyId, UserId, DateTime.Now, type);
            return Ok(canCreateDayTimeType);
        }

        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [HttpGet("rcp/smart-exit/tolerance/{type}")]
        public async Task<IActionResult> CanCreateSmartExit(WorkTimeType type)
        {
            // Same check as CanCreateSmartEntrance, for an exit at the current moment.
            var canCreateDayTimeType = await _workTimeRepository.CanExitSmartTolerance(GuidCompanyId, UserId, DateTime.Now, type);
            return Ok(canCreateDayTimeType);
        }

        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [HttpPost("rcp/smart-entrance")]
        public async Task<IActionResult> CreateSmartEntrance([FromBody] CreateSmartModel model)
        {
            var userId = UserId;
            // The repository may record the entry under a different TimeType than the one
            // requested. The check after CompleteAsync depends on this.
            var entrance = await _workTimeRepository.CreateSmart(GuidCompanyId, userId, model);

            await _workTimeRepository.CreateRelatedApplications(entrance);

            // The smart entry and its related applications are committed, and the work-time and
            // schedule caches refreshed, before any follow-up command runs.
            await _unitOfWork.CompleteAsync(DateTime.Now, CacheType.WorkTime, CacheType.UserSchedule);

            // When the recorded type differs from the requested one, a second open entry of the
            // requested type is created at the same start. Its EndDate is null, and BusinessExit
            // is set only for the BusinessExit type.
            if (entrance.TimeType != model.Type)
            {
                var createCommand = new CreateWorkTimeCommand
                {
                    Day = entrance.Day,
                    Latitude = model.Coordinates?.Latitude,
                    Longitude = model.Coordinates?.Longitude,
                    Origin = WorkTimeOrigin.Calendar,
                    TimeType = model.Type,
                    UserId = entrance.UserId,
                    StartDate = entrance.StartDate,
                    EndDate = null,
                    BusinessExit = model.Type == WorkTimeType.BusinessExit
                };
                await Mediator.Send(createCommand);
            }
            return Ok();
        }

        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [Authorize(Policy = AuthRoles.CanCalendarWorkTimeCreateSmart)]
        [HttpPost("rcp/smart-exit")]
        public async Task<IActionResult> CreateSmartExit([FromBody] ExitSmartModel model)
        {
            // The body's UserId takes precedence over the caller.
            var userId = model.UserId ?? UserId;
            var currentDate = DateTime.Now;
            // ExitSmart returns null when it could not close an entry, which gives a 400.
            var closedWorkTime = await _workTimeRepository.ExitSmart(GuidCompanyId, userId, model);

            if (closedWorkTime == null)
            {
                return BadRequest();
            }

            // Walidacja: praca zdalna wymaga zaakceptowanego wniosku o HomeOffice/Delegacja w ciagu dnia
            if (model.Type.RequiresRemoteWorkApplication())
            {
                // The remote-work check runs after ExitSmart but before CompleteAsync. A refused
                // request therefore returns 400 without reaching CompleteAsync, related
                // applications or overtime.
                var hasRemoteWorkApp = await _workTimeRepository.CanCreateRemoteWorkTimeAsync(
                    GuidCompanyId, userId, currentDate, currentDate, model.Type);

                if (!hasRemoteWorkApp)
                {
                    return BadRequest("No accepted application with the selected working time");
                }
            }

            await _workTimeRepository.CreateRelatedApplications(closedWorkTime);

            await _unitOfWork.CompleteAsync(currentDate, CacheType.WorkTime, CacheType.UserSchedule);
            // Overtime for the day is recalculated only for a closed entry, and only when the
            // entry owner's cached user has auto-calculation for that company. It runs after
            // CompleteAsync, so the closed entry is already committed.
            if (closedWorkTime.Closed() && _cache.Find(closedWorkTime.UserId).CanCalendarWorkTimeOvertimeAutoCalculate(closedWorkTime.CompanyId))
            {
                await _overtimeManager.CalculateDay(closedWorkTime.Day, closedWorkTime.UserId, closedWorkTime.CompanyId);
            }

            // When the closed entry's type differs from the requested one, a new open entry of the
            // requested type starts at the closed entry's EndDate, so the two periods join end to
            // start.
            if (closedWorkTime.TimeType != model.Type)
            {
                var createCommand = new CreateWorkTimeCommand
                {
                    Day = closedWorkTime.Day,
                    Latitude = model.Latitude,
                    Longitude = model.Longitude,
                    Origin = WorkTimeOrigin.Calendar,
                    TimeType = model.Type,
                    UserId = closedWorkTime.UserId,
                    StartDate = closedWorkTime.EndDate,
                    EndDate = null,
                    BusinessExit = model.Type == WorkTimeType.BusinessExit
                };
                await Mediator.Send(createCommand);
            }

            return Ok();
        }

        /// <summary>
        /// Available OnlyUp 
        /// </summary>
        [Authorize]
        [HttpGet("location")]
        public async Task<IActionResult> GetAvailableLocations()
        {
            // Delegates to _GetAvailableLocations and returns its result unchanged.
            var locations = await _GetAvailableLocations();
            return Ok(locations);
        }

        /// <summary>
        /// Available OnlyUp
        /// </summary>
        private async Task<AvailableLocations> _GetAvailableLocations()
        {
            var userId = UserId;
            var companyId = GuidCompanyId;
            // Collects the caller's accepted coordinates, pending coordinates and the company's
            // change-location application id.
            var coordinates = await _workTimeRepository.GetAvailableCoordinates(userId, companyId);

            var notAcceptedCoordinates = await _workTimeRepository.GetNotAcceptedCoordinates(userId, companyId);

            var createCoordinatesApplicationId = await _workTimeRepository.GetChangeLocationApplicationId(companyId);

            // The application id is kept only if the caller can file that application among the
            // applications available to them. Otherwise it is set to null, so the client offers no
            // request.
            if (createCoordinatesApplicationId != null)
            {
                var hasAccessToApplication = _applicationRepository.GetAvailableApplications(companyId, userId, HasAdministrationClaim()).Select(c => c.Id).ToList()
                    .Contains(createCoordinatesApplicationId.Value);
                if (!hasAccessToApplication)
                {
                    createCoordinatesApplicationId = null;
                }

            }
            return new AvailableLocations()
            {
                Coordinates = coordinates,
                NotAcceptedCoordinates = notAcceptedCoordinates,
                CreateCoordinatesApplicationId = createCoordinatesApplicationId
            };
        }

        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [Authorize]
        [HttpGet("validate-location")]
        public async Task<IActionResult> ValidateLocation([FromQuery] CoordinatesResource coordinates)
        {
            try
            {
                // A missing coordinates object passes null latitude and longitude. Any exception
                // from the validation becomes a 400 with no body.
                await _workTimeRepository.EnsureUserLocationValidated(UserId, GuidCompanyId, coordinates?.Latitude, coordinates?.Longitude);
            }
            catch
            {
                return BadRequest();
            }

            return Ok();
        }
        /// <summary>
        /// Available OnlyUp
        /// </summary>
        [Authorize(Policy = AuthRoles.CanCalendarWorkTime)]
        [HttpPut("workTime/merge/{src}")]
        public async Task<ActionResult> MergeWorkTime([FromBody] MergeWorkTimeCommand command, int src)
        {
            // The route id must equal the command's Src, so the URL and body cannot name different
            // entries.
            if (src != command.Src)
            {
                return BadRequest("Invalid src Id.");
            }
            await Mediator.Send(command);
            return NoContent();
        }

        /// <summary>
        /// Konfiguracja generowania RCP - tryb (od dnia nieobecności / promień 1 dzień) i role do wykluczenia.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
        [HttpGet("configuration/rcp/generation")]
        public async Task<IActionResult> GetRcpGenerationConfiguration()
        {
            // Projects the company's generation mode and excluded role ids. The result is null
            // when no company matches.
            var result = await _context.Companies
                .Where(c => c.Id == GuidCompanyId)
                .Select(c => new RcpGenerationConfigurationDto
                {
                    Mode = c.RcpGenerationMode,
                    RoleIds = c.RcpGenerationRoles
                        .Select(r => r.RoleId)
                        .ToList()
                })
                .FirstOrDefaultAsync();

            return Ok(result);
        }

        /// <summary>
        /// Zapis konfiguracji generowania RCP.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpPut("configuration/rcp/generation")]
        public async Task<IActionResult> UpdateRcpGenerationConfiguration([FromBody] RcpGenerationConfigurationDto dto)
        {
            // The roles are loaded with Include so that the existing rows are tracked when the
            // collection is replaced below.
            var company = await _context.Companies
                .Include(x => x.RcpGenerationRoles)
                .FirstOrDefaultAsync(c => c.Id == GuidCompanyId);

            if (company == null)
            {
                return NotFound();
            }

            company.RcpGenerationMode = dto.Mode;
            // The role set is replaced wholesale by dto.RoleIds. Each listed id becomes one row,
            // so a repeated id produces a repeated row.
            company.RcpGenerationRoles = dto.RoleIds
                .Select(id => new CompanyRcpGenerationRole
                {
                    CompanyId = company.Id,
                    RoleId = id
                })
                .ToList();

            await _context.SaveChangesAsync();
            return Ok();
        }

        /// <summary>
        /// vDesk - konfiguracja delegacji i API.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
        [HttpGet("configuration/rcp/vdesk-delegation")]
        public async Task<IActionResult> GetVDeskDelegationConfiguration()
        {
            // Reads the four vDesk settings for the caller's company. The result is null when no
            // company matches.
            var result = await _context.Companies
                .Where(c => c.Id == GuidCompanyId)
                .Select(c => new VDeskDelegationConfigurationDto
                {
                    VDeskDelegationDefinitionId = c.VDeskDelegationDefinitionId,
                    VDeskApiUrl = c.VDeskApiUrl,
                    VDeskSyncPastDays = c.VDeskSyncPastDays,
                    VDeskSyncFutureDays = c.VDeskSyncFutureDays
                })
                .FirstOrDefaultAsync();

            return Ok(result);
        }

        /// <summary>
        /// vDesk - zapis konfiguracji delegacji.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpPut("configuration/rcp/vdesk-delegation")]
        public async Task<IActionResult> UpdateVDeskDelegationConfiguration([FromBody] VDeskDelegationConfigurationDto dto)
        {
            var company = await _context.Companies.FirstOrDefaultAsync(c => c.Id == GuidCompanyId);

            // All four settings are overwritten from the body, so a null in the DTO clears the
            // stored value.
            company.VDeskDelegationDefinitionId = dto.VDeskDelegationDefinitionId;
            company.VDeskApiUrl = dto.VDeskApiUrl;
            company.VDeskSyncPastDays = dto.VDeskSyncPastDays;
            company.VDeskSyncFutureDays = dto.VDeskSyncFutureDays;
            await _context.SaveChangesAsync();
            return Ok();
        }

        /// <summary>
        /// Admin view of the calendar table: such callers may see and edit other employees' work time.
        /// </summary>
        private bool HasAdminView() => CanCalendarTableAdminView();

        /// <summary>
        /// The employee the work-time form is for: the owner of the edited entry, else the requested
        /// employee when the caller may act for others, else the caller.
        /// </summary>
        private string GetAvailableUserIdForWorkTime(WorkTimeFormParam param)
        {
            // An existing entry always decides the employee, even when param.UserId names someone
            // else.
            if (param.WorkTimeId.HasValue)
                return _workTimeCache.Find(param.WorkTimeId.Value).UserId;

            // param.UserId is honoured only under admin view or with the right to create work time
            // for other workers. Otherwise the caller is used.
            return param.UserId != null && (HasAdminView() || CanCalendarWorkTimeWorkersCreate()) ? param.UserId : UserId;
        }
    }
}
