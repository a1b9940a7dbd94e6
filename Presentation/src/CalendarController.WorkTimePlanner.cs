/*
 * Serves the calendar's work-time planner over HTTP: it reads pattern-period conflicts, company
 * default patterns, request definitions and work-time grids, and it writes work times, user
 * requests and attachment metadata. Reads are scoped by GuidCompanyId and go either to the Entity
 * Framework context _context or to the in-memory caches (_workTimeCache, _userApplicationCache,
 * _applicationCache, _cache). GetWorkTimes serves the cache and falls back to a database query
 * when asked to or when the cache is empty for the range. Writes go through RunCommand, which
 * blocks on the MediatR mediator. After each create endpoint's command, attachment metadata is
 * stored and RenameErrorFiles runs, in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Application.ApplicationRequests.Commands;
using Application.ApplicationRequests.Extensions;
using Application.Attributes;
using Application.CaApplication.Shared;
using Application.Constants;
using Application.Controllers.Requests;
using Application.Controllers.Resources;
using Application.Core.Repositories.Calendar;
using Application.Extensions;
using Application.Interfaces;
using AutoMapper;
using DevExtreme.AspNet.Data;
using Application.CaApplication.WorkTimes.Commands.CreateWorkTime;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using ePracownik_crypto;
using Presentation.Utility;


namespace Presentation.Controllers
{
    [Authorize]
    public partial class CalendarController : CoreController
    {
        /// <summary>
        /// Lists the caller's company assignments of users to pattern periods whose dates touch the
        /// posted range and whose user's name or last name contains the posted text. Each result
        /// carries the pattern name, display names and Unix timestamps. A row is kept only when at
        /// least one of Name or LastName is non-empty and matches, so with both empty the result is
        /// an empty array.
        /// </summary>
        [Route($"{nameof(GetPatternPeriodConflict)}")]
        [Authorize(Policy = ClaimConst.Calendar.DEFINITION)]
        [HttpPost]
        public async Task<IActionResult> GetPatternPeriodConflict([FromBody] PatternPeriodConflictResource model)
        {
            DateTime startDate = model.StartDate.ToDateTime();
            DateTime endDate = model.EndDate.ToDateTime();
            Guid companyId = GuidCompanyId;
            // An assignment matches when it covers startDate, or when it starts on or before
            // endDate and is either open-ended or ends on or after startDate. Example: for the
            // range 10–20 March, an assignment from 15 March with no end passes the second test,
            // and one from 1 to 5 March fails both.
            var query = _context.PatternPeriodApplicationUsers
                .Include(i => i.User)
                .Where(x =>
                    x.CompanyId == companyId &&
                    ((x.StartDate <= startDate && x.EndDate >= startDate) || (x.StartDate <= endDate && (x.EndDate == null || x.EndDate >= startDate))) &&
                    ((!string.IsNullOrEmpty(model.Name) && x.User.Name.Contains(model.Name)) ||
                     (!string.IsNullOrEmpty(model.LastName) && x.User.LastName.Contains(model.LastName)))
                );

            // The projection copies only the assignment's own columns, so the included User is not
            // carried into the list; names are looked up in separate queries below.
            var conflicts = await query
                .Select(c => new PatternPeriodApplicationUser
                {
                    Guid = c.Guid,
                    Priority = c.Priority,
                    UserId = c.UserId,
                    PatternPeriodId = c.PatternPeriodId,
                    StartDate = c.StartDate,
                    EndDate = c.EndDate,
                    CreatedDate = c.CreatedDate,
                    CreatedBy = c.CreatedBy,
                    LastUpdateDate = c.LastUpdateDate,
                    LastUpdateBy = c.LastUpdateBy,
                })
                .ToListAsync();

            // Pattern names are fetched in one query as (Id, Name) pairs for the periods
            // referenced by the loaded conflicts.
            var definitionIds = new List<int>();
            definitionIds.AddRange(conflicts.Select(x => x.PatternPeriodId));
            var definitions = await _context.PatternPeriods
                .Where(r => definitionIds.Contains(r.Id))
                .Select(x => new ValueTuple<int, string>(x.Id, x.Name))
                .ToListAsync();

            // The assignees' ids come from the already loaded conflicts list, and each user is
            // reduced to an id and a display name.
            var users = await _context.Users
                .Where(x => conflicts.Select(x => x.UserId).Contains(x.Id))
                .Select(x => new { x.Id, DisplayName = x.GetNameLastName() })
                .ToListAsync();
            // Creators are loaded in a second query and appended to the same list, so a user who
            // is both assignee and creator appears twice; the lookups below take the first or
            // default match, so duplicates do not change the result.
            users.AddRange(
                await _context.Users
                    .Where(x => conflicts.Select(x => x.CreatedBy).Contains(x.Id))
                    .Select(x => new { x.Id, DisplayName = x.GetNameLastName() })
                    .ToListAsync());

            // Assignee display name and pattern name are read with First, so each conflict's
            // UserId and PatternPeriodId must be present in the lists loaded above. CreatedBy
            // becomes null when it is unset or not found. A LastUpdateDate holding its default
            // value passes through AsUtc before conversion, and any other value is converted as
            // is.
            return Ok(conflicts.Select(c => new PatternPeriodConflictResponse
            {
                Guid = c.Guid,
                Priority = c.Priority,
                DisplayName = users.First(u => u.Id == c.UserId).DisplayName,
                Name = definitions.First(d => d.Item1 == c.PatternPeriodId).Item2,
                StartDate = c.StartDate.ToUnixTimestamp(),
                EndDate = c.EndDate.ToUnixTimestamp(),
                CreatedDate = c.CreatedDate.ToUnixTimestamp(),
                CreatedBy = c.CreatedBy != null ? users.FirstOrDefault(u => u.Id == c.CreatedBy)?.DisplayName : null,
                LastUpdateDate = c.LastUpdateDate == default ? c.LastUpdateDate.AsUtc().ToUnixTimestamp() : c.LastUpdateDate.ToUnixTimestamp()
            }));
        }

        /// <summary>
        /// Updates an existing work time and its linked request through two mediator commands. Only
        /// for accepted work times does it then append a change-history row describing entrance and
        /// exit times.
        /// </summary>
        [Authorize(Policy = ClaimConst.WorkTimePlannerAccess.WORKTIMEEDIT)]
        [Route($"{nameof(SaveWorkTime)}")]
        [HttpPost]
        public async Task<IActionResult> SaveWorkTime([FromBody] WorkTimeRequest model)
        {

            var companyId = GuidCompanyId;
            // The record is found by Guid within the caller's company. When the request names a
            // work-time type, the type must match too.
            var query = _context.WorkTimes.Where(x => x.Guid == model.Guid && x.CompanyId == companyId);
            if (model.WorkTimeTypeId != null)
            {
                int intWorkTimeTypeId = (int)model.WorkTimeTypeId;
                query = query.Where(x => x.WorkTimeTypeId == intWorkTimeTypeId);
            }
            var workTime = await query.FirstOrDefaultAsync();
            // An unknown Guid, a record of another company or a type mismatch all end here with
            // KeyNotFoundException rather than a NotFound result.
            if (workTime == null)
                throw new KeyNotFoundException($"{nameof(WorkTime)}<{model.Guid}>");

            // The linked request is optional. With ApplicationId 0 or less, the first request
            // linked to the work time is taken; a positive id narrows the match to that request.
            // application may end up null.
            var query2 = _context.UserApplications.Where(x => x.WorkTimeId == workTime.Id);
            if (model.ApplicationId > 0)
                query2 = query2.Where(x => x.Id == model.ApplicationId);
            var application = await query2.FirstOrDefaultAsync();


            // A second read with AsNoTracking takes a separate, untracked instance of the stored
            // row before the commands run; it is the before side of the history comparison below.
            var workTimeBefore = await _context.WorkTimes.Where(x => x.Guid == workTime.Guid).AsNoTracking().FirstOrDefaultAsync();


            // The two commands run synchronously in this order: first the work time, then the
            // request. The request receives WorkTimeId and UserId from the loaded entity, not from
            // the posted model.
            var commandTimeWork = model.AsCommand(workTime);
            commandTimeWork.CreatedBy = User.GetIdClaimValue();
            commandTimeWork.CompanyId = this.GuidCompanyId;
            var modelTimeWork = RunCommand(commandTimeWork);

            var commandApplication = model.ApplicationsAsCommand(application);
            commandApplication.CreatedBy = User.GetIdClaimValue();
            commandApplication.WorkTimeId = workTime.Id;
            commandApplication.UserId = workTime.UserId;
            commandApplication.CompanyId = this.GuidCompanyId;
            var modelApplication = RunCommand(commandApplication);

            // Work times that are not accepted return here, so history is written only for
            // accepted ones.
            if (workTime is not { IsAccepted: true })
                return Ok();

            // On edit, the history Id comes from the stored row; for a newly created record it
            // comes from the work-time command's result. CreatedDate uses server local time.
            var history = new WorkTimeChangeHistory()
            {
                Id = commandTimeWork.Id > 0 ? workTimeBefore.Id : modelTimeWork.Id,
                CompanyId = this.GuidCompanyId,
                UserId = User.GetIdClaimValue(),
                CreatedDate = DateTime.Now
            };

            // On edit only fields that differ get before and after values, so a change to the exit
            // alone leaves both entrance fields at their defaults.
            if (commandTimeWork.Id > 0) // edit
            {
                if (workTimeBefore.Entrance != workTime.Entrance)
                {
                    history.EntranceBefore = workTimeBefore.Entrance;
                    history.EntranceAfter = workTime.Entrance;
                }

                if (workTimeBefore.Exit != workTime.Exit)
                {
                    history.ExitBefore = workTimeBefore.Exit;
                    history.ExitAfter = workTime.Exit;
                }
            }
            else // added
            {
                // For an added record the before entrance is TimeOnly.MinValue (00:00) and the
                // before exit is TimeOnly.MaxValue (the last tick before midnight). The new times
                // are stored both as after values and as the originals.
                history.EntranceBefore = TimeOnly.MinValue;
                history.EntranceAfter = workTime.Entrance;
                history.OriginalEntrance = workTime.Entrance;

                history.ExitBefore = TimeOnly.MaxValue;
                history.ExitAfter = workTime.Exit;
                history.OriginalExit = workTime.Exit;
            }

            // The history row is saved with its own SaveChangesAsync call, after both commands
            // have completed.
            await _context.WorkTimeChangedHistories.AddAsync(history);
            await _context.SaveChangesAsync();

            return Ok();
        }

        /// <summary>
        /// Returns the company's default pattern with work and default pattern without work, each
        /// as an id and a name. A missing pattern gives a null id and an empty name; an unknown
        /// company gives a null body.
        /// </summary>
        [HttpGet]
        [Route($"{nameof(GetDefaultPatterns)}")]
        public async Task<IActionResult> GetDefaultPatterns()
        {
            return Ok(await _context.Companies
                .Where(c => c.Id == this.GuidCompanyId)
                .Select(c => new
                {
                    PatternPeriodId = c.DefaultPeriodPatterId,
                    Name = c.DefaultPeriodPatterId != null ? c.DefaultPeriodPatter.Name : string.Empty,
                    DefaultPeriodWithoutWorkPatterId = c.DefaultPeriodWithoutWorkPatterId,
                    DefaultPeriodWithoutWork = c.DefaultPeriodWithoutWorkPatterId != null ? c.DefaultPeriodWithoutWorkPatter.Name : string.Empty,
                }).FirstOrDefaultAsync());
        }

        /// <summary>
        /// Returns a request type's description, file limits, image flag and allowed extensions. It
        /// also returns the merged value definitions the request type can use, sorted by Symbol.
        /// </summary>
        [Route($"{nameof(GetApplication)}")]
        [HttpGet]
        public async Task<IActionResult> GetApplication(int id)
        {
            // FindAsync looks the request type up by primary key, and an unknown id answers 404.
            var application = await _context.Applications.FindAsync(id);
            if (application == null)
                return NotFound();

            var principal = new ClaimsPrincipal(User);
            var groupIds = principal.GetGroupIdsClaimValues();
            var roleIds = principal.GetRoleIdsClaimValues();

            // check privilleges
            bool hasAdministrationClaim = principal.HasClaimPermission(DefinedPermissions.Administration.AdministrationPermission);
            // Holders of the administration permission skip the visibility check. Others must pass
            // IsAvailable with their group and role ids, and a failed check also answers 404, the
            // same as an unknown id.
            if (hasAdministrationClaim == false)
            {
                if (!application.IsAvailable(hasAdministrationClaim, groupIds, roleIds, ApplicationVisibilityType.None))
                {
                    return NotFound();
                }
            }

            // Position definitions belong to the company and are tagged with FilterColumn
            // HrPositionDefinitionId. Definitions of this request type are matched by the type's
            // Guid and read with IgnoreQueryFilters, so the context's global query filters are
            // bypassed for them.
            var positionDefinitions = await _context.HrPositionDefinitions.Where(x => x.CompanyId == this.GuidCompanyId)
                .AsNoTracking().Select(x => new HrComponentValueFormatDefinitionDto
                {
                    Id = x.Id,
                    Symbol = x.Symbol,
                    StringValue = x.String,
                    ValueType = x.Type,
                    FilterColumn = "HrPositionDefinitionId",
                    DataUpdated = false,
                }).ToListAsync();
            var applicationDefinitions = await _mapper.ProjectTo<HrComponentValueFormatDefinitionDto>(
                _context.HrDefinitions.Where(x => x.ApplicationId == application.Guid)
                    .IgnoreQueryFilters())
                .AsNoTracking().ToListAsync();

            // SetFirstData runs on every definition in both lists before the vacation flags are
            // set and the lists are merged.
            foreach (var item in positionDefinitions)
                item.SetFirstData();
            foreach (var item in applicationDefinitions)
                item.SetFirstData();

            // VacationBalanceId and VacationMaxBalanceId, when set, must each match exactly one
            // definition of this request type, or Single throws. Position definitions are not
            // searched here.
            if (application.VacationBalanceId != null)
            {
                applicationDefinitions.Single(x => x.Id == application.VacationBalanceId).isVacationBalance = true;
            }

            if (application.VacationMaxBalanceId != null)
            {
                applicationDefinitions.Single(x => x.Id == application.VacationMaxBalanceId).isVacationMaxBalance = true;
            }

            // The two lists are concatenated and then ordered by Symbol, so position and request
            // definitions end up interleaved.
            return Ok(new
            {
                application.Description,
                application.FileSizeLimit,
                application.AllowImage,
                application.AllowedFileExtensions,
                definitions = applicationDefinitions.Concat(positionDefinitions).OrderBy(x => x.Symbol)
            });
        }

        /// <summary>
        /// Returns the caller's own work times dated yesterday. Each carries its visible requests
        /// and the change-history rows this user created yesterday.
        /// </summary>
        [ApplicationInfoActionFilter(Constants = [ApplicationConst.Calendar])]
        [Route($"{nameof(GetInitialData)}")]
        [HttpGet]
        public async Task<IActionResult> GetInitialData()
        {
            var companyId = GuidCompanyId;
            // DateTime.Today is server-local, so yesterday is the previous calendar day in the
            // server's time zone.
            var yesterday = DateTime.Today.AddDays(-1);
            var userId = User.GetIdClaimValue();
            var me = GetModelOrFindUser(userId);
            // Both lists are read from the in-memory caches, filtered to the company and
            // materialised with ToList before use.
            var workTimes = _workTimeCache.Where(c => c.CompanyId == companyId).ToList();
            var applications = _userApplicationCache.Where(c => c.CompanyId == companyId).ToList();
            try
            {
                var values = workTimes.Where(c => c.CompanyId == companyId && c.Date.Date == yesterday && c.UserId == userId);

                // History rows are matched by their creator and creation day, not by work time, so
                // every result below receives the same history list.
                var workTimeHistories = await _context.WorkTimeChangedHistories.Where(c => c.CompanyId == companyId && c.CreatedDate.Date == yesterday && c.UserId == userId)
                   .Select(r => new WorkTimeChangeHistoryCacheModel
                   {
                       CreatedDate = r.CreatedDate,
                       UserId = r.UserId,
                       EntranceBefore = r.EntranceBefore,
                       EntranceAfter = r.EntranceAfter,
                       ExitBefore = r.ExitBefore,
                       ExitAfter = r.ExitAfter,
                       OriginalEntrance = r.OriginalEntrance,
                       OriginalExit = r.OriginalExit
                   }).ToListAsync();

                var workTimeResults = new List<WorkTimeFormModel>();
                foreach (var workTime in values)
                {
                    // Date is the Unix time of the work day's midnight. Casting a DateTime to
                    // DateTimeOffset applies the local offset unless the value is UTC, so the
                    // seconds depend on the Kind held in the cache.
                    var result = new WorkTimeFormModel
                    {
                        Guid = workTime.Guid,
                        Date = (int)((DateTimeOffset)workTime.Date.Date).ToUnixTimeSeconds(),
                        IsAccepted = workTime.IsAccepted,
                        ApplicationId = workTime.ApplicationId,
                        WorkTimeType = workTime.WorkTimeType,
                        Name = workTime.WorkTimeType?.Name ?? "",
                        TimeEntrance = workTime.EntranceTime.ToShortTime(),
                        TimeExit = workTime.ExitTime.ToShortTime(),
                        Duration = workTime.Duration,
                        DurationWork = workTime.DurationWork,
                        DurationWorkValue = workTime.DurationWorkValue,
                        CreatedDate = workTime.CreatedDate.ToUnixTimestamp(),
                        IncomingRequest = workTime.IncomingRequest,
                        WorkAttendanceType = workTime.IncomeAttendanceType,
                        ExitDateTime = workTime.ExitDateTime,
                        EntranceDateTime = workTime.EntranceDateTime,
                        PlannedDurationWork = workTime.PlannedDurationWork.ToShortTime(),
                        IsAbsenceCountedInWorkday = workTime.IsAbsenceCountedInWorkday,
                        NeedsApproval = workTime.NeedsApproval,
                        Applications = []
                    };

                    // Requests are filtered by the caller's position flag and by whether the
                    // caller holds the manage-group claim, then matched to this work time by
                    // WorkTimeId.
                    applications
                        .FilterUserApplication(!me.IsPosition, WorkSchedulerRoute.IsChief(User.HasManageGroupClaim()))
                        .Where(c => c.WorkTimeId == workTime.Id)
                        .ToList()
                        .ForEach(application => result.Applications.Add(new WorkTimeApplication
                        {
                            Id = application.Id,
                            Name = _applicationCache.Find(application.ApplicationId).Name,
                            Status = application.Status,
                            StatusColor = application.Status.GetStatusColor(),
                            TimeEnd = application.GetEndTimeString(),
                            TimeStart = application.GetStartTimeString(),
                        }));

                    // A history author missing from the user cache is shown as System.
                    result.Histories = workTimeHistories.Select(history => new WorkTimeChangelog
                    {
                        CreatedDate = history.CreatedDate.ToUnixTimestamp(),
                        User = _cache.FindUser(history.UserId)?.DisplayName ?? "System",
                        EntranceBefore = history.EntranceBefore.ToShortTime(),
                        EntranceAfter = history.EntranceAfter.ToShortTime(),
                        ExitBefore = history.ExitBefore.ToShortTime(),
                        ExitAfter = history.ExitAfter.ToShortTime(),
                        OriginalEntrance = history.OriginalEntrance.ToShortTime(),
                        OriginalExit = history.OriginalExit.ToShortTime(),
                        UserId = history.UserId
                    }).ToList();

                    workTimeResults.Add(result);
                }

                return Ok(workTimeResults);
            }
            catch (Exception ex)
            {
                // Any failure while building the result is logged under the action's name, and the
                // method then answers with an empty 200 response instead of an error status.
                _logger.LogError(ex, nameof(GetInitialData));
            }

            return Ok();
        }

        /// <summary>
        /// Returns work times in a date range for a DevExtreme grid, limited by user and shaped by
        /// loadOptions, with the company holidays of the range in the same JSON body.
        /// </summary>
        [Route($"{nameof(GetWorkTimes)}")]
        [HttpGet]
        public async Task<IActionResult> GetWorkTimes(string isoStartDateTime, string isoEndDateTime, string userName, bool runEmptyQuery, DataSourceLoadOptionsBase loadOptions)
        {
            // Both bounds are read with DateTime.Parse, which throws FormatException on unreadable
            // input. The range is inclusive at both ends.
            var startDateTime = DateTime.Parse(isoStartDateTime);
            var endDateTime = DateTime.Parse(isoEndDateTime);
            var companyId = GuidCompanyId;
            var me = GetModelOrFindUser(User.GetIdClaimValue());

            var userIds = new List<string>();

            // A caller whose access is limited to their own data gets only their own id, and
            // userName is ignored. Any other caller may narrow the result by userName.
            if (this.CanAccessPermissionAccessLimitedToMe(ClaimConst.WorkTimePlannerAccess.WORKTIMEACCESS))
            {
                userIds.Add(UserId);
            }
            else
            {
                if (!string.IsNullOrEmpty(userName))
                {
                    // The text is matched inside "First Last", "Last First" or the login name.
                    // This user query has no company condition; the company limit comes from the
                    // work-time filters.
                    userIds.AddRange(
                        _context.Users
                        .Where(c => (c.FirstName + " " + c.LastName).Contains(userName) || (c.LastName + " " + c.FirstName).Contains(userName) || c.UserName.Contains(userName))
                        .Select(c => c.Id));
                }
            }

            // Work times come first from the in-memory cache, limited to the company and the
            // range.
            var workTimes = _workTimeCache.Where(c => c.CompanyId == companyId && c.Date >= startDateTime && c.Date <= endDateTime).ToList();

            // userApplicationsLocal stays null unless the database branch runs, so results served
            // from the cache carry null Applications.
            List<Application.Core.Repositories.Calendar.UserApplicationCacheModel> userApplicationsLocal = null;
            // Holidays are loaded in both branches: they feed the status calculation and are
            // returned beside the grid data.
            var holidays = await _context.GetCompanyHolidays(companyId, startDateTime, endDateTime);
            // The database is read when the caller sets runEmptyQuery or when the cache holds
            // nothing for the range.
            if (runEmptyQuery || workTimes.Count == 0)
            {
                userApplicationsLocal = _userApplicationCache.Where(c => c.CompanyId == companyId).ToList();
                // The user condition passes every row when no ids were added and no name was
                // given. When a name matched nobody, userIds is empty but userName is not, so no
                // row passes; for example, userName "xyz" with no matching user yields an empty
                // grid. Status is computed per row from the type, the date and the holidays.
                var workTimesQuery = await _context.WorkTimes.Where(c => c.CompanyId == companyId && (c.Date >= startDateTime && c.Date <= endDateTime) && ((userIds.Count == 0 && string.IsNullOrEmpty(userName)) || userIds.Contains(c.UserId)))
                    .Select(c => new WorkTimeCacheModel
                    {
                        ApplicationId = c.ApplicationId,
                        Date = c.Date,
                        DateExit = c.EndDate,
                        Guid = c.Guid,
                        Id = c.Id,
                        IsAccepted = c.IsAccepted,
                        CompanyId = c.CompanyId,
                        CreatedDate = c.Created,
                        CreatedBy = c.CreatedBy,
                        DurationWork = c.DurationWork,
                        DurationWorkValue = c.DurationWorkValue,
                        ExportDate = c.ExportDate,
                        ExportNumber = c.ExportNumber,
                        ExportType = c.ExportType,
                        IncomingRequest = c.IncomingRequest,
                        IsAbsenceCountedInWorkday = c.IsAbsenceCountedInWorkday,
                        IncomeAttendanceType = c.IncomeAttendanceType,
                        LastUpdateBy = c.LastModifiedBy,
                        LastUpdateDate = c.LastModified,
                        NeedsApproval = c.NeedsApproval,
                        PlannedDurationWorkTick = c.PlannedDurationWorkTick,
                        UserId = c.UserId,
                        EntranceDateTime = c.StartDate,
                        ExitDateTime = c.EndDate,
                        EntranceTime = c.Entrance,
                        ExitTime = c.Exit,
                        Duration = c.Duration,
                        Status = (int)WorkTime.CalculateWorkStatus(c.Guid.ToString(), c.WorkTimeTypeId, c.Date.Year, c.Date.Month, c.Date.Day, holidays),
                        WorkTimeTypeId = c.WorkTimeTypeId
                    }).ToListAsync();

                // Cache entries in the same range are group-joined by Id. GroupJoin keeps every
                // database row even without a match, and each output is built from the database
                // row's fields alone, so the list holds one entry per database row.
                var workTimesApplications = _workTimeCache.Where(c => c.CompanyId == companyId && c.Date >= startDateTime && c.Date <= endDateTime).ToList();
                workTimes = [.. workTimesQuery.GroupJoin(workTimesApplications,
                                a => a.Id,
                                c => c.Id,
                                (result, c) => new WorkTimeCacheModel
                                {
                                    Status = result.Status,
                                    ApplicationId = result.ApplicationId,
                                    Date = result.Date,
                                    DateExit = result.DateExit,
                                    Guid = result.Guid,
                                    Id = result.Id,
                                    IsAccepted = result.IsAccepted,
                                    CompanyId = result.CompanyId,
                                    CreatedDate = result.CreatedDate,
                                    CreatedBy = result.CreatedBy,
                                    DurationWork = result.DurationWork,
                                    DurationWorkValue = result.DurationWorkValue,
                                    ExportDate = result.ExportDate,
                                    ExportNumber = result.ExportNumber,
                                    ExportType = result.ExportType,
                                    IncomingRequest = result.IncomingRequest,
                                    IsAbsenceCountedInWorkday = result.IsAbsenceCountedInWorkday,
                                    IncomeAttendanceType = result.IncomeAttendanceType,
                                    LastUpdateBy = result.LastUpdateBy,
                                    LastUpdateDate = result.LastUpdateDate,
                                    NeedsApproval = result.NeedsApproval,
                                    PlannedDurationWorkTick = result.PlannedDurationWorkTick,
                                    UserId = result.UserId,
                                    EntranceDateTime = result.EntranceDateTime,
                                    ExitDateTime = result.ExitDateTime,
                                    EntranceTime = result.EntranceTime,
                                    ExitTime = result.ExitTime,
                                    Duration = result.Duration
                                }),
                            ];
            }

            // The start-date and user conditions run here for both branches; for data served from
            // the cache, this is the only user condition.
            var values = workTimes
                .Where(c => c.Date >= startDateTime).Where(c => (userIds.Count == 0 && string.IsNullOrEmpty(userName)) || userIds.Contains(c.UserId))
                .AsEnumerable()
                .Select(workTime => new WorkTimeFormModel
                {
                    Guid = workTime.Guid,
                    Date = (int)((DateTimeOffset)workTime.Date.Date).ToUnixTimeSeconds(),
                    Status = workTime.Status,
                    IsAccepted = workTime.IsAccepted,
                    ApplicationId = workTime.ApplicationId,
                    WorkTimeType = workTime.WorkTimeType,
                    Name = workTime.WorkTimeType?.Name ?? "",
                    TimeEntrance = workTime.EntranceTime.ToShortTime(),
                    TimeExit = workTime.ExitTime.ToShortTime(),
                    Duration = workTime.Duration,
                    DurationWork = workTime.DurationWork,
                    DurationWorkValue = workTime.DurationWorkValue,
                    CreatedDate = workTime.CreatedDate.ToUnixTimestamp(),
                    IncomingRequest = workTime.IncomingRequest,
                    WorkAttendanceType = workTime.IncomeAttendanceType,
                    ExitDateTime = workTime.ExitDateTime,
                    EntranceDateTime = workTime.EntranceDateTime,
                    PlannedDurationWork = workTime.PlannedDurationWork.ToShortTime(),
                    IsAbsenceCountedInWorkday = workTime.IsAbsenceCountedInWorkday,
                    NeedsApproval = workTime.NeedsApproval,
                    Applications = userApplicationsLocal?
                        .FilterUserApplication(!me.IsPosition, WorkSchedulerRoute.IsChief(User.HasManageGroupClaim()))
                        .Where(c => c.WorkTimeId == workTime.Id)
                        .Select(application =>
                        new WorkTimeApplication
                        {
                            Id = application.Id,
                            Name = _applicationCache.Find(application.ApplicationId)?.Name,
                            Status = application.Status,
                            StatusColor = application.Status.GetStatusColor(),
                            TimeEnd = application.GetEndTimeString(),
                            TimeStart = application.GetStartTimeString()
                        }).ToList()
                });

            // DataSourceLoader applies the filtering, sorting, grouping and paging described by
            // loadOptions to the in-memory sequence, and the result is written out together with
            // the holidays.
            return StreamJsonResult(await DataSourceLoader.LoadAsync(values, loadOptions), holidays);
        }

        /// <summary>
        /// Returns the company's position value definitions in the same shape GetApplication uses
        /// for them, but without SetFirstData applied.
        /// </summary>
        [Route($"{nameof(GetHrValueFormatDefinitions)}")]
        [HttpGet]
        public async Task<IActionResult> GetHrValueFormatDefinitions()
        {
            var companyId = GuidCompanyId;
            var baseQuery = _context.HrPositionDefinitions.Where(x => x.CompanyId == companyId)
                .AsNoTracking().Select(x => new HrComponentValueFormatDefinitionDto
                {
                    Id = x.Id,
                    Symbol = x.Symbol,
                    StringValue = x.String,
                    ValueType = x.Type,
                    FilterColumn = "HrPositionDefinitionId",
                    DataUpdated = false
                });

            return Ok(await baseQuery.ToListAsync());
        }

        /// <summary>
        /// Files a request on the work day of DateStart for the caller or the given contractor. It
        /// first creates that day's work time when none exists, then stores attachment metadata
        /// under a request Guid generated here.
        /// </summary>
        [HttpPost]
        [HandleDuplicateTimeConflictException]
        [DuplicateTimeConflict(SqlErrorNumbers.OverlappingTimeConstraint)]
        [Route($"{nameof(CreateWorkTimeApplication)}")]
        [ApplicationInfoActionFilter(Constants = [ApplicationConst.Calendar], NeedToTestBlockWorkTime = true)]
        [Authorize(Policy = ClaimConst.Calendar.WRITEINDIVIDUAL)]
        public async Task<IActionResult> CreateWorkTimeApplication([FromBody] UserWorkTimeApplicationRequest model)
        {
            // appId is both the new request's id and the owner key of its attachment metadata.
            var appId = Guid.NewGuid();

            var user = GetModelOrFindUser(User.GetIdClaimValue());
            // ContractorId, when present, replaces the caller as the person the request is for.
            var userId = model.ContractorId ?? user.Id;

            DateTime date = model.DateStart.Date;

            // Start and end combine DateStart's date with the daily times, and their difference in
            // milliseconds sets the duration and the planned duration. Example: 08:00 to 16:30
            // gives 30,600,000 ms. An end before the start gives a negative value.
            var startTime = date.Add(model.DailyStartTime.ToTimeOnly().ToTimeSpan());
            var endTime = date.Add(model.DailyEndTime.ToTimeOnly().ToTimeSpan());

            var milliseconds = endTime.Subtract(startTime).TotalMilliseconds;
            // An existing work time is matched by user and exact date and is reused without
            // changes.
            var workTime = await _context.WorkTimes.Where(x => x.UserId == userId && x.Date == date).FirstOrDefaultAsync();
            var isNewWorkTime = workTime == null;
            if (isNewWorkTime)
            {
                // The new work time is built in memory only; the command below persists it and
                // returns its Id.
                workTime = new WorkTime();
                workTime.Date = date;
                workTime.UserId = userId;
                workTime.IsAccepted = false;
                workTime.NeedsApproval = true;
                workTime.Duration = WorkTimes.HumanDuration((long)milliseconds);
                workTime.DurationWorkValue = model.DurationWorkValue;
                workTime.PlannedDurationWorkTick = milliseconds;
                workTime.CompanyId = GuidCompanyId;
                workTime.EntranceTime = startTime.TimeOfDay;
                workTime.ExitTime = endTime.TimeOfDay;
                workTime.Description = model.Description;
            }

            if (isNewWorkTime)
            {
                // A new day is always a Workday, unaccepted and awaiting approval, with the date
                // passed through ToUnspecified. The returned Id is what links the request created
                // next.
                workTime.Id = RunCommand(new CreateWorkTimeCommand
                {
                    WorkTimeTypeId = (int)WorkTime.WorkTimeStatus.Workday,
                    ApplicationId = 0,
                    Date = date.Date.ToUnspecified(),
                    UserId = workTime.UserId,
                    CompanyId = workTime.CompanyId,
                    EntranceTime = workTime.EntranceTime,
                    ExitTime = workTime.ExitTime,
                    PlannedDurationWorkTick = workTime.PlannedDurationWorkTick,
                    DurationWorkValue = workTime.DurationWorkValue,
                    Duration = workTime.Duration,
                    IncomingRequest = workTime.IncomingRequest,
                    IsAccepted = false,
                    NeedsApproval = true,
                    IsAbsenceCountedInWorkday = workTime.IsAbsenceCountedInWorkday,
                    IncomeAttendanceType = workTime.IncomeAttendanceType,
                    Description = workTime.Description,
                    CreatedBy = User.GetIdClaimValue()
                });
            }

            // The request is tied to the work time by Id. It is passed hour fields of -1, zero
            // day, month and year, internal type DoNotTouch and an empty data dictionary, and the
            // command's result is logged.
            RunCommand(new CreateUserApplicationWorkTimeCommand(
                ApplicationId: appId,
                WorkTimeId: workTime.Id,
                WorkTimeTypeId: 0,
                apptype: model.ApplicationId,
                UserId: userId,
                DateStart: model.DateStart.Date.ToUnspecified(),
                DateEnd: model.DateEnd is null ? null : model.DateEnd.Value.Date.ToUnspecified(),
                DailyStartTime: startTime.TimeOfDay,
                DailyEndTime: endTime.TimeOfDay,
                HourStart: -1,
                HourEnd: -1,
                Day: 0,
                Month: 0,
                Year: 0,
                AttendanceType: null,
                Duration: 1,
                Description: model.Description,
                CompanyApplication: model.CompanyApplication,
                InternalType: (int)UserApplicationInternalType.DoNotTouch,
                Data: new Dictionary<string, dynamic> { })).LogApplication(new UserApplication(), _logger);

            // Temporary uploads named by FileAttachmentId get metadata rows owned by the request,
            // and RenameErrorFiles then runs against the database context.
            var attachments = new NewRequestTemporaryAttachments(model.FileAttachmentId);
            RunCommand(new CreateFileAttachmentMetadataCommand(appId, nameof(UserApplication),
                attachments.CreateFileAttachmentMetadata()));
            await attachments.RenameErrorFiles(_context);

            return Ok();
        }


        /// <summary>
        /// Creates a request for the caller from the posted fields, sets its starting status and
        /// notification flag, logs it and records its attachment metadata.
        /// </summary>
        [HttpPost]
        [HandleDuplicateTimeConflictException]
        [DuplicateTimeConflict(SqlErrorNumbers.OverlappingTimeConstraint)]
        [ApplicationInfoActionFilter(Constants = [ApplicationConst.Calendar], NeedToTestBlockWorkTime = true)]
        [Route($"{nameof(CreateApplication)}")]
        [Authorize(Policy = ClaimConst.Calendar.WRITEINDIVIDUAL)]
        public async Task<IActionResult> CreateApplication([FromBody] UserApplicationRequest model)
        {
            // A request whose start equals its end starts as Accepted, any other as Waiting,
            // before company options may change the status. Example: DateStart and DateEnd both 5
            // May give Accepted; DateEnd null or 7 May gives Waiting.
            var lastStatus = model.DateStart == model.DateEnd ? UserApplicationStatus.Accepted : UserApplicationStatus.Waiting;
            lastStatus = WorkScheduler.GetRequestStatusWithOptions(lastStatus, context: _context);

            // Notifications stay on only when the adjusted status is Waiting; any other status
            // switches them off.
            if (lastStatus != UserApplicationStatus.Waiting)
                model.NotificationEnabled = false;

            // model.ApplicationId fills both the ApplicationId and apptype arguments. Attachments
            // below are keyed by the created request's Guid.
            var application = RunCommand(new CreateUserApplicationWorkTimeCommand(
                   UserId: User.GetIdClaimValue(),
                   ApplicationId: model.ApplicationId,
                   WorkTimeTypeId: model.WorkTimeTypeId,
                   apptype: model.ApplicationId,
                   DateStart: model.DateStart.ToUnspecified(),
                   DateEnd: model.DateEnd?.ToUnspecified(),
                   DailyStartTime: model.DailyStartTime,
                   DailyEndTime: model.DailyEndTime,
                   HourStart: model.HourStart,
                   HourEnd: model.HourEnd,
                   Day: model.Day,
                   Month: model.Month,
                   Year: model.Year,
                   AttendanceType: model.AttendanceType,
                   Duration: model.Duration,
                   Description: model.Description,
                   IsHourApplication: model.IsHourApplication,
                   NotificationEnabled: model.NotificationEnabled,
                   RequestedTime: model.RequestedTime.ToTimeOnly(),
                   CompanyApplication: model.CompanyApplication,
                   Data: model.Data));
            application.LogApplication(new UserApplication(), _logger);

            var attachments = new NewRequestTemporaryAttachments(model.FileAttachmentId);
            RunCommand(new CreateFileAttachmentMetadataCommand(application.Guid, nameof(UserApplication),
                attachments.CreateFileAttachmentMetadata()));
            await attachments.RenameErrorFiles(_context);

            return Ok();
        }

        /// <summary>
        /// Creates a contractor request for a position under the group-write policy. Its status
        /// always starts from Waiting before company options adjust it.
        /// </summary>
        [HttpPost]
        [HandleDuplicateTimeConflictException]
        [DuplicateTimeConflict(SqlErrorNumbers.OverlappingTimeConstraint)]
        [Route($"{nameof(CreateUserApplicationContractor)}")]
        [ApplicationInfoActionFilter(Constants = [ApplicationConst.Calendar], NeedToTestBlockWorkTime = true)]
        [Authorize(Policy = ClaimConst.Calendar.WRITEGROUP)]
        public async Task<IActionResult> CreateUserApplicationContractor([FromBody] UserApplicationContractorRequest model)
        {
            // As in CreateApplication, notifications stay on only when the adjusted status is
            // still Waiting.
            var lastStatus = WorkScheduler.GetRequestStatusWithOptions(UserApplicationStatus.Waiting, context: _context);
            if (lastStatus != UserApplicationStatus.Waiting)
                model.NotificationEnabled = false;

            var application = RunCommand(new CreateUserApplicationContractorCommand(
                UserId: User.GetIdClaimValue(),
                ApplicationId: model.ApplicationId,
                PositionHierarchyText: model.PositionHierarchyText,
                UserPosition: model.UserPosition,
                ContractorId: model.ContractorId,
                PositionId: model.PositionId,
                Description: model.Description,
                ApplicationType: model.ApplicationType)).LogApplication(new UserApplication(), _logger);

            // Attachment handling follows the other create endpoints, keyed by the new request's
            // Guid.
            var attachments = new NewRequestTemporaryAttachments(model.FileAttachmentId);
            RunCommand(new CreateFileAttachmentMetadataCommand(application.Guid, nameof(UserApplication),
                attachments.CreateFileAttachmentMetadata()));
            await attachments.RenameErrorFiles(_context);

            return Ok();
        }


        /// <summary>
        /// Sends a command through the mediator and waits for its answer.
        /// </summary>
        private TResponse RunCommand<TResponse>(IRequest<TResponse> command) =>
            Mediator.Send(command).GetAwaiter().GetResult();

        /// <summary>
        /// Looks the user up in the shared cache only; this method makes no database query.
        /// </summary>
        private ApplicationUser GetModelOrFindUser(string userId) => _cache.FindUser(userId);

        /// <summary>
        /// True when the caller holds the permission only for their own data (no admin view of the
        /// calendar table).
        /// </summary>
        private bool CanAccessPermissionAccessLimitedToMe(string permission) => CheckRights(permission) && !CanCalendarTableAdminView();

        /// <summary>
        /// The loaded page as JSON ({data, totalCount, groupCount, summary}) with the company holidays
        /// of the range beside it.
        /// </summary>
        private IActionResult StreamJsonResult<THolidays>(DevExtreme.AspNet.Data.ResponseModel.LoadResult result, THolidays holidays) =>
            new JsonResult(new { result.data, result.totalCount, result.groupCount, result.summary, holidays });
    }
}
