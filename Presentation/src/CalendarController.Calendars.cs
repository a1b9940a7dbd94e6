/*
 * Serves two GET endpoints that read settings for the current company, identified by
 * GuidCompanyId. One returns the company's lasting day patterns with their ordered time
 * definitions, and the other returns its default work-time type. Both query _context directly,
 * project into anonymous objects and return them as 200 OK.
 */
using Domain;
using Microsoft.EntityFrameworkCore;
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Domain.Helpers;
using System.Linq;

namespace Presentation.Controllers
{
    public partial class CalendarController : CoreController
    {
        [HttpGet("[action]")]
        public async Task<IActionResult> ReadCalendars()
        {
            // Patterns flagged Temp or ErpTemp are left out. Time definitions are sorted by Index,
            // and WorkTime stays null when WorkTimeTicks is null.
            var result = await _context.PatternDays.Where(c => c.CompanyId == GuidCompanyId && !c.Temp && !c.ErpTemp)
                .Select(c => new
                {
                    c.Id,
                    c.Name,
                    c.DayOff,
                    c.Holiday,
                    c.Sunday,
                    c.ShowOnAdditional,
                    c.Color,
                    c.UniqueShortcut,
                    c.BackgroundColor,
                    c.DisableErpUpdate,
                    TimeDefinitions = c.TimeDefinitions.OrderBy(c => c.Index).Select(t => new {
                        StartTime = t.StartTime.ToShortTime(),
                        EndTime = t.EndTime.ToShortTime(),
                        WorkTime = t.WorkTimeTicks == null ? null : TimeSpan.FromTicks(t.WorkTimeTicks.Value).ToShortTime(),
                        t.DictionaryId,
                        t.OnlyWorkTime,
                        t.Break,
                        t.CustomName
                    })
                }).ToListAsync();
            return Ok(result);
        }

        [HttpGet("[action]")]
        public async Task<IActionResult> GetDefaultWorkTimeType()
        {
            // FirstAsync throws InvalidOperationException when no company matches, so the request
            // fails instead of returning an empty result.
            var result = await _context.Companies.Where(c => c.Id == GuidCompanyId).Select(c =>
                new { 
                    Type = c.DefaultWorkTimeType, 
                    Force = c.ForceDefaultWorkTimeType 
                }).FirstAsync();
            return Ok(result);
        }
    }
}
