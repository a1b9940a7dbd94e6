/*
 * Reads calendar table configurations for the caller's company through two GET endpoints. One
 * returns a flat list, and the other returns a single record together with the ids of its related
 * applications and sub-configurations. Both queries filter by GuidCompanyId before anything else.
 */
using Domain.CalendarConfigurations;
using Application.Controllers.Resources;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using DevExtreme.AspNet.Data;
using Application.Abstractions;

namespace Presentation.Controllers;

public partial class CalendarController : CoreController
{
    [HttpGet("TableConfiguration")]
    public async Task<IActionResult> TableConfiguration()
    {
        // Ordering by Lp and then by Id keeps the order stable when several rows share an Lp
        // value. The list leaves out the relation ids that the edit endpoint returns.
        var configurations = await _context.CalendarTableConfigurations
            .Where(c => c.CompanyId == GuidCompanyId)
            .OrderBy(c => c.Lp).ThenBy(c => c.Id).Select(c => new
            {
                c.Id,
                c.Description,
                c.Lp,
                c.Shortcut,
                c.BackgroundColor,
                c.BottomValue,
                c.FontColor,
                c.TopValue
            }).ToListAsync();
        return Ok(configurations);
    }

    [HttpGet("TableConfiguration/Edit/{id:int}")]
    public async Task<IActionResult> ConfigurationSingleGet(int id)
    {
        // The related collections are reduced to lists of ids, so no related entities are loaded.
        var configuration = await _context.CalendarTableConfigurations
            .Where(c => c.CompanyId == GuidCompanyId)
            .Select(c => new TableConfigurationResourceGet
            {
                Id = c.Id,
                Description = c.Description,
                Lp = c.Lp,
                Shortcut = c.Shortcut,
                BackgroundColor = c.BackgroundColor,
                BottomValue = c.BottomValue,
                FontColor = c.FontColor,
                TopValue = c.TopValue,
                SubApplications = c.SubApplications.Select(application => application.ApplicationId).ToList(),
                SubConfigurations = c.SubConfigurations.Select(sub => sub.SubConfigurationId).ToList(),
                SubtractionId = c.SubtractionId,
                SubtractFromId = c.SubtractFromId,
                AllowNegativeNumbers = c.AllowNegativeNumbers,
                FilterScheduleId = c.FilterScheduleId
            })
            .FirstOrDefaultAsync(c => c.Id == id);

        // Because of the company filter, an id that belongs to another company also ends here.
        if (configuration is null)
            return NotFound();
        return Ok(configuration);
    }
}
