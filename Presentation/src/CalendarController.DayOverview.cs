/*
 * Serves two read-only calendar endpoints, both limited to the caller's company. One lists the
 * calendar report configurations with their nested sub-configurations. The other returns the
 * stored schedule summary for one user on one day. Both project to anonymous objects, so only the
 * selected columns are read and the JSON follows the projected property names.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

using Domain;
using Domain.Common;
using Domain.CalendarConfigurations;

using AutoMapper;


using MediatR;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Metadata;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;

using Presentation.Common;

using DevExtreme.AspNet.Data;

using Newtonsoft.Json;

using System.Text.Encodings.Web;

namespace Presentation.Controllers;

public partial class CalendarController : CoreController
{
    [AuthorizeActions(AccessRight.CalendarConfigurationRead)]
    [HttpGet]
    [ProducesResponseType(StatusCodes.Status200OK)]
    [ProducesResponseType(StatusCodes.Status400BadRequest)]
    public async Task<IActionResult> Get()
    {
        // The outer list and each nested list sort by Lp and then by Id, so rows with equal Lp
        // still come back in a stable order. HasParent is true when the Configurations collection
        // is non-empty. Sub-configurations are reached through a link entity and flattened to
        // their own fields.
        var items = await _context.CalendarReportConfigurations
            .Where(c => c.CompanyId == GuidCompanyId)
            .OrderBy(c => c.Lp).ThenBy(c => c.Id)
            .Select(x => new
            {
                x.Id,
                x.Name,
                x.Shortcut,
                x.ShowOnPrint,
                x.Lp,
                HasParent = x.Configurations.Count > 0,
                SubConfigurations = x.SubConfigurations
                    .OrderBy(c => c.SubConfiguration.Lp).ThenBy(c => c.SubConfiguration.Id)
                    .Select(subConfiguration => new
                    {
                        subConfiguration.SubConfiguration.Id,
                        subConfiguration.SubConfiguration.Lp,
                        subConfiguration.SubConfiguration.Name,
                        subConfiguration.SubConfiguration.Shortcut,
                        subConfiguration.SubConfiguration.ShowOnPrint
                    }).ToList()
            })
            .ToListAsync();

        return Ok(items);
    }
    
    [AuthorizeActions(AccessRight.CalendarView)]
    [HttpPost("[action]")]
    public async Task<IActionResult> GetCalendarDayOverView(string? userId, UnixTimestamp? date, CancellationToken cancellationToken = default)
    {
        // A missing userId falls back to the caller, and a missing date falls back to the server's
        // current day.
        userId ??= UserId;
        var dateTime = date?.ToDateTime() ?? DateTime.Today;

        // Only the date part is compared, so any time of day in the timestamp selects the whole
        // day. The result is null when the user has no calendar day row for that date, and that
        // null is what Ok returns.
        var day = await _context.CalendarDays
            .Where(x => x.CompanyId == GuidCompanyId &&
                        x.Day == dateTime.Date &&
                        x.UserId == userId)
            .Select(x => new {
                x.ScheduleStart,
                x.ScheduleEnd,
                x.ScheduleIsDayOff,
                x.ScheduleIsHoliday,
                x.ScheduleIsSunday
            }).FirstOrDefaultAsync(cancellationToken);
        
        return Ok(day);
    }
}
