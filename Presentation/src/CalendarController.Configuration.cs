/*
 * Lets administrators read and change their company's calendar settings. These cover table
 * configurations, overtime calculation, the applications and tolerances used for work-time
 * validation, and RCP defaults with entrance and exit rounding. They also cover warnings,
 * reminders, import configurations and the default period pattern. Most actions load the company's
 * row through _context, copy the request fields onto it and save. The import, no-entry tolerance
 * and reminder actions hand the work to _workTimeRepository, with _unitOfWork or _context
 * committing where the action does so. The edit actions require the CanAdministrationCalendarEdit
 * policy, and most read actions require CanAdministrationCalendar.
 */
using System.Net.Mime;
using System.Text.Json;
using Application;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Helpers;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Overtimes;
using Application.DomainExtensions;
using Application.Mapping;
using Application.Signalr;
using DevExtreme.AspNet.Data.ResponseModel;
using Domain;
using Domain.CalendarConfigurations;
using Domain.Enums;
using Domain.Helpers;
using static Domain.Helpers.Constants;
using Hangfire;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Presentation.Controllers;

public partial class CalendarController : CoreController
{
    /// <summary>
    /// Replaces one table configuration of the caller's company. An id that exists but belongs to
    /// another company returns 404.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpPut("table/{id}")]
    public async Task<IActionResult> UpdateTableConfiguration(
        [FromBody] TableConfigurationResourceCreate resource,
        int id)
    {
        if (!ModelState.IsValid)
            return BadRequest(ModelState.GetMessage());

        // SubApplications are kept only for the Borders bottom value; for every other type the
        // incoming list is emptied before it is applied.
        if (resource.BottomValue != CalendarTableConfigurationType.Borders)
            resource.SubApplications = new List<int>();

        // Both child collections are included so the old sub-configurations can be removed and the
        // lists replaced in the same save.
        var result = await _context.CalendarTableConfigurations
            .Include(c => c.SubApplications)
            .Include(c => c.SubConfigurations)
            .FirstOrDefaultAsync(c => c.Id == id && c.CompanyId == GuidCompanyId);
        if (result == null) return NotFound();

        // Existing sub-configuration links are deleted before the new list is assigned, so the
        // result holds exactly the ids sent in the request.
        if (result.SubConfigurations.Count > 0)
            _context.RemoveRange(result.SubConfigurations);

        // Text fields are trimmed; a null value stays null.
        result.Description = resource.Description?.Trim();
        result.Shortcut = resource.Shortcut?.Trim();
        result.BackgroundColor = resource.BackgroundColor?.Trim();
        result.BottomValue = resource.BottomValue;
        result.FontColor = resource.FontColor?.Trim();
        result.TopValue = resource.TopValue;
        result.SubApplications = resource.SubApplications.Select(applicationId => new CalendarTableConfigurationApplication
        {
            ApplicationId = applicationId
        }).ToList();

        result.SubConfigurations = resource.SubConfigurations.Select(configurationId => new CalendarTableConfigurationRef
        {
            SubConfigurationId = configurationId
        }).ToList();

        result.SubtractionId = resource.SubtractionId;
        result.SubtractFromId = resource.SubtractFromId;
        result.AllowNegativeNumbers = resource.AllowNegativeNumbers;
        result.FilterScheduleId = resource.FilterScheduleId;

        // All changes, including removal of the old links and the new link rows, are written by
        // this one SaveChangesAsync.
        await _context.SaveChangesAsync();

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpPost("table")]
    public async Task<IActionResult> CreateTableConfiguration(
        [FromBody] TableConfigurationResourceCreate resource)
    {
        if (!ModelState.IsValid)
            return BadRequest(ModelState.GetMessage());

        // The new configuration is placed after the company's highest Lp. DefaultIfEmpty makes a
        // company with no rows start from 0, so its first configuration gets 1. With existing Lp
        // values 1, 2 and 5 the new one gets 6.
        short lp = await _context.CalendarTableConfigurations
            .Where(c => c.CompanyId == GuidCompanyId)
            .Select(c => c.Lp)
            .DefaultIfEmpty()
            .MaxAsync();
        lp++;

        CalendarTableConfiguration configuration = new CalendarTableConfiguration
        {
            Lp = lp,
            CompanyId = GuidCompanyId,
            Description = resource.Description?.Trim(),
            Shortcut = resource.Shortcut?.Trim(),
            BackgroundColor = resource.BackgroundColor?.Trim(),
            BottomValue = resource.BottomValue,
            FontColor = resource.FontColor?.Trim(),
            TopValue = resource.TopValue,
            SubApplications = resource.SubApplications.Select(applicationId => new CalendarTableConfigurationApplication
            {
                ApplicationId = applicationId
            }).ToList(),
            SubConfigurations = resource.SubConfigurations.Select(configurationId => new CalendarTableConfigurationRef
            {
                SubConfigurationId = configurationId
            }).ToList(),

            SubtractionId = resource.SubtractionId,
            SubtractFromId = resource.SubtractFromId,
            AllowNegativeNumbers = resource.AllowNegativeNumbers,
            FilterScheduleId = resource.FilterScheduleId
        };


        // The generated Id is known only after SaveChangesAsync, which is why it is returned after
        // the save.
        await _context.CalendarTableConfigurations.AddAsync(configuration);
        await _context.SaveChangesAsync();

        return Ok(configuration.Id);
    }

    /// <summary>
    /// Updates the company's overtime settings, creating the row if missing, then clears the cached
    /// calculation type and notifies the company's clients.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpPut("configuration/overtime")]
    public async Task<IActionResult> UpdateOvertimeConfiguration(
        [FromBody] UpdateOvertimeConfigurationModel updateModel)
    {
        var configuration = await _context.CompanyOvertimeConfigurations
            .FirstOrDefaultAsync(c => c.CompanyId == GuidCompanyId);

        if (configuration == null)
        {
            configuration = new CompanyOvertimeConfiguration(GuidCompanyId);
            await _context.CompanyOvertimeConfigurations.AddAsync(configuration);
        }

        // The calculation type is captured before ApplyUpdate overwrites it, so the switch to
        // Monthly can be detected below.
        var previousCalcType = configuration.CalculationType;
        CompanyOvertimeConfigurationMapper.ApplyUpdate(configuration, updateModel);

        await _context.SaveChangesAsync();

        // The cache entry is removed after the save, so the next read loads the new calculation
        // type rather than the old cached one.
        _memoryCache.Remove(CacheKeys.OvertimeCalculationType(GuidCompanyId));

        // Jeśli przełączono na Miesięczne z innego - przelicz możliwy nadmiar za aktualny miesiąc w tle
        if (previousCalcType != OvertimeCalculationType.Monthly && configuration.CalculationType == OvertimeCalculationType.Monthly)
        {
            // A balance recalculation for the current billing period is queued in Hangfire only
            // when the type changes from something else to Monthly. Saving Monthly again queues
            // nothing.
            BackgroundJob.Enqueue(() => _userApplicationOvertimeService.CalculateBalanceForActualBillingPeriodAsync(GuidCompanyId, DateTime.Today.ToDateOnly(), CancellationToken.None));
        }

        // Every save pushes the current calculation type to the company's connected clients,
        // whether or not it changed.
        await _hub.SendCompanyMethodAsync(GuidCompanyId, "overtime-calc-type", new { data = configuration.CalculationType });

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpGet("configuration/overtime")]
    public async Task<IActionResult> ConfigurationOvertimeGet()
    {
        // When the company has no overtime row, a new default is created and tracked, and its
        // defaults are returned. This action does not call SaveChangesAsync.
        CompanyOvertimeConfiguration config = await _context.CompanyOvertimeConfigurations
            .FirstOrDefaultAsync(c => c.CompanyId == GuidCompanyId);

        if (config == null)
        {
            config = new CompanyOvertimeConfiguration(GuidCompanyId);
            await _context.CompanyOvertimeConfigurations.AddAsync(config);
        }

        var model = CompanyOvertimeConfigurationMapper.ToModel(config);

        return Ok(model);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpGet("configuration/overtime/work-schemes")]
    public IActionResult GetConfigurationOvertimeWorkSchemes()
    {
        // Reads the company users from the cache and groups them by work scheme through
        // GetWorkSchemeUsersAllocations.
        var allocations = _cache.GetUsersByCompany(GuidCompanyId, false)
            .GetWorkSchemeUsersAllocations(GuidCompanyId, _applicationUserRepository);
        return Ok(allocations);
    }

    /// <summary>
    /// The four application setters below share one pattern. The application must belong to the
    /// caller's company through its category, or the response is 404. The configuration from
    /// GetOrCreateConfiguration then gets the id and is saved.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpGet("configuration/workTime/workTimeValidator/setApplication/{id}")]
    public async Task<IActionResult> ConfigurationSetWorkTimeValidatorLateness(int id)
    {
        var companyId = GuidCompanyId;
        Domain.Application application = await _context.Applications
            .FirstOrDefaultAsync(c => c.Category.CompanyId == companyId && c.Id == id);

        if (application == null) return NotFound();

        WorkTimeConfiguration configuration = await GetOrCreateConfiguration(companyId);

        configuration.WorkTimeValidatorApplicationId = id;
        await _context.SaveChangesAsync();

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpGet("configuration/workTime/earlyExit/setApplication/{id}")]
    public async Task<IActionResult> ConfigurationSetEarlyExitLateness(int id)
    {
        var companyId = GuidCompanyId;
        Domain.Application application = await _context.Applications
            .FirstOrDefaultAsync(c => c.Category.CompanyId == companyId && c.Id == id);

        if (application == null) return NotFound();

        WorkTimeConfiguration configuration = await GetOrCreateConfiguration(companyId);

        configuration.EarlyExitApplicationId = id;
        await _context.SaveChangesAsync();

        return Ok();
    }

    /// <summary>
    /// The tolerance is stored as given; both tolerance setters take it from the route, and neither
    /// adjusts it.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpGet("configuration/workTime/absence/setTolerance/{tolerance}")]
    public async Task<IActionResult> ConfigurationSetApplicationAbsenceTolerance(int tolerance)
    {
        var companyId = GuidCompanyId;
        WorkTimeConfiguration configuration = await GetOrCreateConfiguration(companyId);

        configuration.AbsenceApplicationTolerance = tolerance;
        await _context.SaveChangesAsync();

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpGet("configuration/workTime/overtime/setTolerance/{tolerance}")]
    public async Task<IActionResult> ConfigurationSetApplicationOvertimeTolerance(int tolerance)
    {
        var companyId = GuidCompanyId;
        WorkTimeConfiguration configuration = await GetOrCreateConfiguration(companyId);

        configuration.OvertimeApplicationTolerance = tolerance;
        await _context.SaveChangesAsync();
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpGet("configuration/workTime/absence/setApplication/{id}")]
    public async Task<IActionResult> ConfigurationSetApplicationAbsence(int id)
    {
        var companyId = GuidCompanyId;
        Domain.Application application = await _context.Applications
            .FirstOrDefaultAsync(c => c.Category.CompanyId == companyId && c.Id == id);

        if (application == null) return NotFound();

        WorkTimeConfiguration configuration = await GetOrCreateConfiguration(companyId);

        configuration.AbsenceApplicationId = id;
        await _context.SaveChangesAsync();

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpGet("configuration/workTime/lateness/setApplication/{id}")]
    public async Task<IActionResult> ConfigurationSetApplicationLateness(int id)
    {
        var companyId = GuidCompanyId;
        Domain.Application application = await _context.Applications
            .FirstOrDefaultAsync(c => c.Category.CompanyId == companyId && c.Id == id);

        if (application == null) return NotFound();

        WorkTimeConfiguration configuration = await GetOrCreateConfiguration(companyId);

        configuration.LatenessApplicationId = id;
        await _context.SaveChangesAsync();

        return Ok();
    }

    /// <summary>
    /// Only patterns linked to a company and owned by the caller's company are listed, as id and
    /// name pairs.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet("patternPeriod/list")]
    public async Task<IActionResult> GetListOfPatterns()
    {
        var result = await _context.PatternPeriods.Where(c => c.Company != null && c.CompanyId == GuidCompanyId).Select(pp => new
        {
            pp.Id,
            pp.Name
        }).ToListAsync();
        return Ok(result);
    }

    /// <summary>
    /// Returns the company's RCP defaults together with its entrance and exit rounding options,
    /// each list in SortOrder.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpGet("configuration/rcp/defaultType")]
    public async Task<IActionResult> ConfigurationGetDefaultType()
    {
        Company company = await _context.Companies.FirstOrDefaultAsync(c => c.Id == GuidCompanyId);
        if (company == null) return NotFound();

        // Entrance and exit options are read separately by Direction so each keeps its own order.
        var entranceOptions = await _context.CompanyRcpSettings
            .Where(c => c.CompanyId == GuidCompanyId && c.Direction == ScheduleRoundingType.Entrance)
            .OrderBy(c => c.SortOrder)
            .Select(c => new RoundingOptionModel(c.Id, c.RoundingType, c.RoundingStep))
            .ToListAsync();

        var exitOptions = await _context.CompanyRcpSettings
            .Where(c => c.CompanyId == GuidCompanyId && c.Direction == ScheduleRoundingType.Exit)
            .OrderBy(c => c.SortOrder)
            .Select(c => new RoundingOptionModel(c.Id, c.RoundingType, c.RoundingStep))
            .ToListAsync();

        return Ok(new
        {
            DefaultWorkTimeType = company.DefaultWorkTimeType,
            ForceDefaultWorkTimeType = company.ForceDefaultWorkTimeType,
            WorkTimeToleranceEntranceElementId = company.WorkTimeToleranceEntranceElementId,
            WorkTimeToleranceExitElementId = company.WorkTimeToleranceExitElementId,
            WorkTimeTolerancePresenceTypeEnabled = company.WorkTimeTolerancePresenceTypeEnabled,
            RcpExitCalculationType = company.RcpExitCalculationType,
            PresenceSmartEntranceMode = company.PresenceSmartEntranceMode,
            AutoBusinessEntranceExitOff = company.AutoBusinessEntranceExitOff,
            AutoBusinessEntranceExitBasedOnDuration = company.AutoBusinessEntranceExitBasedOnDuration,
            RoundingOptions = new
            {
                Entrance = entranceOptions,
                Exit = exitOptions
            }
        });
    }

    /// <summary>
    /// The repository adds the import configuration and _unitOfWork.CompleteAsync commits it; the
    /// action returns no body.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpPost("configuration/work-time/import")]
    public async Task CreateWorkTimeImportConfiguration([FromBody]WorkTimeImportConfigurationCreateResource body)
    {
        await _workTimeRepository.AddImportConfiguration(body, GuidCompanyId);
        await _unitOfWork.CompleteAsync();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpGet("configuration/work-time/import")]
    public async Task<IEnumerable<WorkTimeImportConfigurationDto>> GetWorkTimeImportConfigurations()
    {
        return await _workTimeRepository.GetImportConfigurations(GuidCompanyId);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpDelete("configuration/work-time/import/{id}")]
    public async Task DeleteWorkTimeImportConfiguration(int id)
    {
        // Only the id is passed to the repository, which performs the removal; CompleteAsync then
        // commits it.
        await _workTimeRepository.RemoveImportConfiguration(id);
        await _unitOfWork.CompleteAsync();
    }

    /// <summary>
    /// Overwrites the company's RCP defaults and replaces all of its rounding options with the ones
    /// sent.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpPut("configuration/rcp/defaultType")]
    public async Task<IActionResult> ConfigurationSetDefaultWorkTimeType(
        [FromBody] DefaultWorkTimeTypeModel model)
    {
        Company company = await _context.Companies.FirstOrDefaultAsync(c => c.Id == GuidCompanyId);
        if (company == null) return NotFound();

        company.ForceDefaultWorkTimeType = model.ForceDefaultWorkTimeType;
        company.DefaultWorkTimeType = model.DefaultWorkTimeType;
        company.WorkTimeToleranceEntranceElementId = model.WorkTimeToleranceEntranceElementId;
        company.WorkTimeToleranceExitElementId = model.WorkTimeToleranceExitElementId;
        company.WorkTimeTolerancePresenceTypeEnabled = model.WorkTimeTolerancePresenceTypeEnabled;
        company.RcpExitCalculationType = model.RcpExitCalculationType;

        // PresenceSmartEntranceMode changes only when the request carries a value; a null keeps
        // the stored mode.
        if (model.PresenceSmartEntranceMode.HasValue)
        {
            company.PresenceSmartEntranceMode = model.PresenceSmartEntranceMode.Value;
        }

        company.AutoBusinessEntranceExitOff = model.AutoBusinessEntranceExitOff;
        company.AutoBusinessEntranceExitBasedOnDuration = model.AutoBusinessEntranceExitBasedOnDuration;

        // All existing rounding rows of the company are deleted and new rows inserted, so options
        // left out of the request disappear. The incoming option Id is not used, and new rows get
        // new ids.
        var existingRounding = await _context.CompanyRcpSettings
            .Where(c => c.CompanyId == GuidCompanyId)
            .ToListAsync();

        _context.CompanyRcpSettings.RemoveRange(existingRounding);

        // SortOrder is the option's index within its own direction, so both lists start at 0. Two
        // entrance options and one exit option give (Entrance, 0), (Entrance, 1) and (Exit, 0).
        _context.CompanyRcpSettings.AddRange(
            model.EntranceOptions
                .Select((option, index) => new CompanyRcpSettings
                {
                    CompanyId = GuidCompanyId,
                    Direction = ScheduleRoundingType.Entrance,
                    SortOrder = index,
                    RoundingType = option.Type,
                    RoundingStep = option.Step
                })
                .Concat(
                    model.ExitOptions
                        .Select((option, index) => new CompanyRcpSettings
                        {
                            CompanyId = GuidCompanyId,
                            Direction = ScheduleRoundingType.Exit,
                            SortOrder = index,
                            RoundingType = option.Type,
                            RoundingStep = option.Step
                        })
                )
        );

        // Deletion, insertion and the company field changes are written together in this single
        // save.
        await _context.SaveChangesAsync();

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpPut("configuration/rcp/warnings")]
    public async Task<IActionResult> ConfigurationWarnings(
        [FromBody] CompanyRcpWarningConfiguration model)
    {
        Company company = await _context.Companies.FirstOrDefaultAsync(c => c.Id == GuidCompanyId);
        if (company == null) return NotFound();
        // The whole warning configuration object from the body replaces the stored one.
        company.RcpWarningConfiguration = model;
        await _context.SaveChangesAsync();
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpGet("configuration/rcp/warnings")]
    public async Task<IActionResult> GetConfigurationWarnings()
    {
        // Only the warning configuration column is selected; a missing company yields null, which
        // is passed to Ok.
        var configuration = await _context.Companies
            .Where(c => c.Id == GuidCompanyId)
            .Select(c => c.RcpWarningConfiguration)
            .FirstOrDefaultAsync();
        return Ok(configuration);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpGet("configuration/noEntryTolerance")]
    public async Task<IActionResult> GetNoEntryToleranceConfiguration()
    {
        var result = await _workTimeRepository.GetNoEntryToleranceConfiguration(GuidCompanyId);
        return Ok(result);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpPost("configuration/noEntryTolerance")]
    public async Task<IActionResult> UpdateNoEntryToleranceConfiguration([FromBody] NoEntryToleranceConfigurationDto configurationDto)
    {
        // The repository both applies and stores the no-entry tolerance change, so this action
        // answers 204 without its own save.
        await _workTimeRepository.UpdateNoEntryToleranceConfiguration(GuidCompanyId, configurationDto);
        return NoContent();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpGet("configuration/openedWorkTimesMailReminder")]
    public async Task<IActionResult> GetOpenedWorkTimesMailReminderConfiguration()
    {
        var result = await _workTimeRepository.GetOpenedWorkTimesMailReminderConfiguration(GuidCompanyId);
        return Ok(result);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpPut("configuration/openedWorkTimesMailReminder")]
    public async Task<IActionResult> UpdateOpenedWorkTimesMailReminderConfiguration([FromBody] GetOpenedWorkTimesMailReminderConfigurationResource resource)
    {
        // The repository applies the reminder settings and _context.SaveChangesAsync then writes
        // them.
        await _workTimeRepository.UpdateOpenedWorkTimesMailReminderConfiguration(resource, GuidCompanyId);
        await _context.SaveChangesAsync();
        return Ok();
    }

    [Authorize]
    [HttpGet("configuration/schedule/default")]
    public async Task<IActionResult> ConfigurationGetDefaultPatternPeriod()
    {
        // A missing company and a company without a default pattern both produce 0 here and lead
        // to the same 400 response.
        int patternPeriodId = await _context.Companies.Where(c => c.Id == GuidCompanyId).Select(c => c.DefaultPeriodPatterId ?? 0).FirstOrDefaultAsync();

        if (patternPeriodId == 0)
            return BadRequest(AppExceptionCodeMessage.Get(AppExceptionCode.NotFoundDefaultWorkTimeSchemeForCompany));

        // The response is whatever GetPeriodPatternDetails returns for the default pattern id.
        return await GetPeriodPatternDetails(patternPeriodId);
    }

    /// <summary>
    /// Request body for the RCP defaults update. A null PresenceSmartEntranceMode leaves the stored
    /// mode unchanged. The two lists become the complete new set of rounding options.
    /// </summary>
    public sealed record DefaultWorkTimeTypeModel(
        bool ForceDefaultWorkTimeType,
        bool AutoBusinessEntranceExitOff,
        bool AutoBusinessEntranceExitBasedOnDuration,
        bool WorkTimeTolerancePresenceTypeEnabled,
        WorkTimeType DefaultWorkTimeType,
        PresenceSmartEntranceMode? PresenceSmartEntranceMode,
        int? WorkTimeToleranceEntranceElementId,
        int? WorkTimeToleranceExitElementId,
        RcpExitCalculationType RcpExitCalculationType,
        IReadOnlyList<RoundingOptionModel> EntranceOptions,
        IReadOnlyList<RoundingOptionModel> ExitOptions);

    /// <summary>
    /// One rounding option. Reads fill Id from the stored row, while writes ignore Id and use only
    /// Type and Step.
    /// </summary>
    public sealed record RoundingOptionModel(int Id, Domain.WorkTimes.WorkTimeRounding Type, int Step);
}
