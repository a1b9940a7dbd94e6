// Left out of the build: members of the first commit's CalendarController.2.cs (now CalendarController.Configuration.cs) written against a model this program
// doesn't have (types, sets and services no file declares); the built pieces implement what they did
// with the present model. See the README's list of files left out.
using System.Net.Mime;
using System.Text.Json;
using Application;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.FileManagers;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Overtimes;
using Application.Core.Repositories.RCP.WorkTimeValidations;
using Application.Core.Schedules;
using Application.DomainExtensions;
using Application.Mapping;
using Application.Signalr;
using DevExtreme.AspNet.Data.ResponseModel;
using Domain;
using Domain.CalendarConfigurations;
using Domain.Enums;
using Domain.Helpers;
using Hangfire;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers
{
public partial class CalendarController
{

    /// <summary>
    /// Reads the company's whole work-time configuration, creating and saving an empty one the
    /// first time it is requested.
    /// </summary>
    [Authorize(Policy = "90")]
    [HttpGet("configuration/workTime")]
    public async Task<IActionResult> ConfigurationWorkTimeGet()
    {
        // At most one configuration per company is read here; FirstOrDefaultAsync takes the first
        // match if there were more.
        var config = await _context.CompanyWorkTimeConfigurations
            .FirstOrDefaultAsync(c => c.CompanyId == GuidCompanyId);

        if (config == null)
        {
            // The new configuration is saved at once, so later reads find it and no second one is
            // created.
            config = new CompanyWorkTimeConfiguration(GuidCompanyId);
            await _context.CompanyWorkTimeConfigurations.AddAsync(config);
            await _context.SaveChangesAsync();
        }

        // Validator ids are passed in Order sequence, so their positions match the validator rules
        // loaded next in the same order.
        config.SetWorkTimeValidatorIds(await _context.WorkTimeValidatorRules
            .Where(v => v.CompanyId == GuidCompanyId)
            .OrderBy(v => v.Order)
            .Select(v => v.Id)
            .ToListAsync());

        config.WorkTimeValidator = await _context.WorkTimeValidatorRules
            .Where(v => v.CompanyId == GuidCompanyId)
            .OrderBy(v => v.Order)
            .ToListAsync();

        // The remaining rule sets are loaded company-wide and attached to the configuration object
        // so the mapper sees them all.
        config.BreaksLatenessExcluded = await _context.BreaksLatenessExcluded
            .Where(v => v.CompanyId == GuidCompanyId)
            .ToListAsync();

        config.WorkTimeTstObjects = await _context.WorkTimeTstObjects
            .Where(v => v.CompanyId == GuidCompanyId)
            .ToListAsync();

        config.WorkTimeEmailReminders = await _context.WorkTimeEmailReminders
            .Where(v => v.CompanyId == GuidCompanyId)
            .ToListAsync();

        config.BreaksAutoRules = await _context.BreaksAutoRules
            .Where(v => v.CompanyId == GuidCompanyId)
            .ToListAsync();

        config.AbsenceApprovalRules = await _context.AbsenceApprovalRules
            .Where(v => v.CompanyId == GuidCompanyId)
            .ToListAsync();

        // The mapper builds the response from the filled configuration; the entity itself is not
        // returned.
        var model = CompanyWorkTimeConfigurationMapper.ToModel(config);

        return Ok(model);
    }

}
}
