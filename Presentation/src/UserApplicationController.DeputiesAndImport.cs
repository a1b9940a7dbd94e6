/*
 * Serves the deputy lookups, the schedule-hours import and overtime balance validation for user
 * applications, and holds helpers for creating applications through stored procedures and shaping
 * cached application lists. Endpoints pass their input to MediatR requests or a service and wrap
 * the outcome with FromResult or FromResultAsync. _CreateUserApplication runs
 * usp_CreateUserApplication first, and only when that succeeds writes acceptance rows keyed by the
 * new id it returned. The helpers share the controller's _context, UserId and GuidCompanyId.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Models;
using Application.CaApplication.Groups.Queries.GetUserGroups;
using Application.CaApplication.PatternPeriods;
using Application.CaApplication.UserApplications.Queries.GetDeputyGroups;
using Application.CaApplication.UserApplications.Queries.GetDeputyList;
using Application.CaApplication.UserApplicationDelegationAdvancePayments.Queries.GetUserApplicationDelegationAdvancePayments;
using Application.CaApplication.UserApplicationHrValues.Queries.GetUserApplicationHrValues;
using Application.Common.Constants;
using Application.Controllers.Resources;
using Application.Controllers.ViewModels;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Delegation;
using Application.Core.Repositories.Overtimes;
using Application.Core.Repositories.Settlement;
using Application.Core.Services;
using Application.Exceptions;
using Application.Extensions;
using Application.Helpers;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.ApplicationModel;
using Domain.Common;
using Domain.Delegations;
using Domain.Enums;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using static Application.Core.Models.Dto.ApplicationUserStructureDto;

namespace Presentation.Controllers;

public partial class UserApplicationController : CoreController
{
    [Authorize(AuthRoles.CanApplication)]
    [HttpGet("deputy-groups/{applicationId}/{deputyId}")]
    public async Task<IActionResult> GetDeputyGroups(int applicationId, string deputyId)
    {
        // The deputy id stays a string route value and goes to the query together with the
        // application id.
        return FromResult(await Mediator.Send(new GetDeputyGroupsQuery(applicationId, deputyId)));
    }

    [Authorize(AuthRoles.CanApplication)]
    [HttpGet("deputy/{applicationId}")]
    public async Task<IActionResult> GetDeputiesList(int applicationId)
    {
        return FromResult(await Mediator.Send(new GetUserApplicationDeputiesQuery(applicationId)));
    }

    [Authorize(AuthRoles.CanCalendarScheduleImport)]
    [HttpPost("import")]
    public async Task<IActionResult> CreateUserApplicationFromImport([FromBody] List<PatternPeriodChangeHoursImportModel> model)
    {
        // Returns 400 with the model-state errors before any command is sent.
        if (!ModelState.IsValid)
            return BadRequest(ModelState);


        // The whole imported list is sent as one command, not one request per row.
        return await FromResultAsync(Mediator.Send(new ChangeUserApplicationsExcelCommand(model)));


    }
    /// <summary>
    /// Returns the id of the created application and throws ApiException when the procedure reports
    /// a result code other than "0".
    /// </summary>
    private async Task<int> _CreateUserApplication(CreateUserApplicationResource model, ApplicationBase application, Guid? periodId = null)
    {
        // Each interpolated value becomes a SQL parameter. The procedure's output result code and
        // new id are read back through the projected row, and tracking is off because the row is
        // only read.
        var result = await _context.UserApplications
            .FromSqlInterpolated(@$"
                    DECLARE @SP_Result int
                    DECLARE @newId int
                    EXEC usp_CreateUserApplication
                        @application={@application.Id}, 
                        @createdBy={@UserId},
                        @companyId={@GuidCompanyId},
                        @startDate={@model.StartDate.ToDateTime()}, 
                        @endDate={@model.EndDate.ToDateTime()},
                        @description={@model.Description}, 
                        @result = @SP_Result OUT,
                        @userId = {@UserId}, 
                        @application_id = @newId OUT
                    ")
            .AsNoTracking()
            .Select(x => new { x.SP_Result, x.Id })
            .ToListAsync();

        // The result code is compared as the string "0", and at least one returned row is
        // expected. Any other code is appended to the message, and no acceptance rows are written.
        if (result[0].SP_Result != "0")
            throw new ApiException("Validation error during record creation. Object cannot be created: " + result[0].SP_Result);

        // Each tuple is one acceptance row for usp_CreateOrUpdateUserApplicationAcceptances_v2:
        // group, role, signature type, structure origin, initiating flag and acceptance type.
        var acceptanceRows = new List<(int? groupId, int? roleId, SignatureType signatureType, int? userStructureOrigin, bool initiating, AcceptanceType acceptanceType)>
            ();

        // A supplied group yields one mandatory, non-initiating group-acceptance row with no role
        // or structure origin.
        if (model.GroupId != null)
            acceptanceRows.Add((model.GroupId, null, SignatureType.GroupAcceptance, null, false, AcceptanceType.Mandatory));

        // With no GroupId the list stays empty, so only the application itself is created and the
        // second procedure is not called.
        if (acceptanceRows.Count > 0)
        {
            await _context.Database.ExecuteSqlInterpolatedAsync($@"
                exec dbo.usp_CreateOrUpdateUserApplicationAcceptances_v2
                    {result[0].Id}
                , {GuidCompanyId}
                , {UserId}
                , {ModelState}
                , {acceptanceRows}");
        }

        return result[0].Id;
    }

    /// <summary>
    /// Returns the names of groups in the given company whose ids are in the list. Ids belonging to
    /// other companies are ignored, and a null or empty list returns an empty result without
    /// querying.
    /// </summary>
    private async Task<ICollection<string>> GetDeputyGroupNames(ICollection<int> deputyGroupIds, Guid companyId)
    {
        if (deputyGroupIds == null || deputyGroupIds.Count == 0)
        {
            return new List<string>();
        }

        return await _context.Groups
            .AsNoTracking()
            .Where(g => g.CompanyId == companyId && deputyGroupIds.Contains(g.Id))
            .Select(g => g.Name)
            .ToListAsync();
    }

    /// <summary>
    /// The constructor fills every collection, so a body that omits one of them yields an empty
    /// list rather than null.
    /// </summary>
    public class UserApplicationGroupActionsBody
    {
        public ICollection<UserApplicationGroupActionsBodyApplications> Applications { get; set; }

        public List<ApplicationStatus> FilteredApplicationStatuses { get; set; }
        public List<int> FilteredApplicationTypes { get; set; }

        public UserApplicationGroupActionsBody()
        {
            Applications = new List<UserApplicationGroupActionsBodyApplications>();
            FilteredApplicationStatuses = new List<ApplicationStatus>();
            FilteredApplicationTypes = new List<int>();
        }
    }

    /// <summary>
    /// One user's entry in a group action, with the days it applies to as Unix timestamps.
    /// </summary>
    public class UserApplicationGroupActionsBodyApplications
    {
        public string UserId { get; set; }
        public ICollection<UnixTimestamp> Days { get; set; }

        public UserApplicationGroupActionsBodyApplications()
        {
            Days = new List<UnixTimestamp>();
        }
    }

    private class CalendarData
    {
        /// <summary>
        /// Name holds a long, not text.
        /// </summary>
        public long Name { get; set; }

        public ICollection<CalendarSeries> Series { get; set; }

        public CalendarData()
        {
            Series = new List<CalendarSeries>();
        }
    }

    private class CalendarSeries
    {
        /// <summary>
        /// Each series point carries a date, a label, an integer value and extra strings, all set
        /// only through the constructor.
        /// </summary>
        public UnixTimestamp Date { get; set; }
        public string Name { get; set; }

        public int Value { get; set; }
        public ICollection<string> AdditionalData { get; set; }

        public CalendarSeries(UnixTimestamp date, string name, int value, ICollection<string> additionalData)
        {
            Date = date;
            Name = name;
            Value = value;
            AdditionalData = additionalData;
        }
    }

    public class TokenOptions
    {
        public string Token { get; set; }
        /// <summary>
        /// Note is optional. Reject is false unless the body sets it.
        /// </summary>
        public string? Note { get; set; }
        public bool Reject { get; set; }
    }

    private async Task ImportOvertime(UserApplication application, Guid companyId)
    {
        // Recalculates overtime only for the application's owner and only over its start-to-end
        // range.
        await _overtimeManager.Calculate(application.StartDate, application.EndDate, companyId, [application.OwnerId]);
    }

    [Authorize]
    [HttpGet("overtime/validation")]
    public async Task<IActionResult> ValidateUserApplicationOvertime([FromQuery] UserApplicationOvertimeValidationQueryParams query)
    {
        // Throws on an invalid query before anything else runs. The null-forgiving Start and End
        // below expect the validator to have required them.
        _overtimeQueryParamsValidator.ValidateAndThrow(query);

        // Falls back to the current user when the query gives no UserId.
        return await FromResultAsync(_userApplicationOvertimeService.ValidateBalanceCreationAsync(GuidCompanyId, query.UserId ?? UserId, query.Start!.Value.ToDateTime(), query.End!.Value.ToDateTime()));
    }

    /// <summary>
    /// With a sort result, each item is shallow-copied so the source objects keep their own
    /// DefinitionNameSortOrder. Items missing from the map get the map's count, so with 3 entries
    /// every unmapped item gets 3. With no sort result, the same list instance is returned.
    /// </summary>
    private static List<UserApplicationCacheModel> PrepareApplicationsForDataSource(
        List<UserApplicationCacheModel> source,
        DefinitionNameSortResult? applicationDefinitionSortResult)
    {
        if (applicationDefinitionSortResult != null)
        {
            var maxOrder = applicationDefinitionSortResult.SortOrderMap.Count;

            return source
                .Select(item =>
                {
                    UserApplicationCacheModel itemCopy = item.ShallowCopy();
                    itemCopy.DefinitionNameSortOrder = applicationDefinitionSortResult.SortOrderMap.GetValueOrDefault(item.ApplicationId, maxOrder);

                    return itemCopy;
                })
                .ToList();
        }

        return source;
    }

    internal static List<dynamic> GetApplicationsOnDate(DateTime date, IEnumerable<dynamic> applications)
    {
        // Dates are compared by the date part of start and end, inclusive at both ends, and only
        // the first 20 matches in input order are kept.
        return applications
            .Where(application => application.StartDate.Date <= date && application.EndDate.Date >= date)
            .Take(20)
            .ToList();
    }
}
