/*
 * Admin endpoints that store a company's calendar and work-time settings, each taking the company
 * from GuidCompanyId, changing one value and saving through the shared _context. Setter endpoints
 * first check that the route id is an application in one of the same company's categories, then
 * write that id into the object from GetOrCreateConfiguration. Switch endpoints invert a boolean
 * on that object. Default-application endpoints build a new Application, save it, reload it into
 * _applicationCache by its new key and announce it through _hub, in that order. Overtime endpoints
 * use a separate CompanyOvertimeConfiguration row, adding one when missing.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Attributes;
using Application.Core.Authorization;
using Application.Core.Solid.Cache;
using Application.Helpers;
using Application.Signalr;
using AutoMapper;
using Domain;
using Hangfire;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System.Security.Claims;

namespace Presentation.Controllers
{
    public partial class CalendarController : CoreController
    {
        /// <summary>
        /// Stores the route id as the company's default period pattern and answers 200, or 404 when
        /// no company row matches GuidCompanyId.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/schedule/default/{id}")]
        public async Task<IActionResult> ConfigurationSetDefaultPatternPeriod(int id)
        {
            // The filter uses the caller's own company id, so only that company's row can be
            // changed here whatever id is passed.
            var company = await _context.Companies.FirstOrDefaultAsync(c => c.Id == GuidCompanyId);
            if (company == null)
                return NotFound();

            // The assignment only changes the tracked entity; nothing reaches the database until
            // the SaveChangesAsync below runs.
            company.DefaultPeriodPatterId = id;
            // CancellationToken.None means the save is not cut short if the client aborts the
            // request after the change was made.
            await _context.SaveChangesAsync(CancellationToken.None);

            return Ok();
        }

        /// <summary>
        /// Same flow as the endpoint above, but it sets the pattern used for periods without work.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/schedule/defaultWithoutWork/{id}")]
        public async Task<IActionResult> ConfigurationSetDefaultPatternWithoutWorkPeriod(int id)
        {
            // A missing company row gives 404 and leaves nothing changed.
            var company = await _context.Companies.FirstOrDefaultAsync(c => c.Id == GuidCompanyId);
            if (company == null)
                return NotFound();

            company.DefaultPeriodWithoutWorkPatterId = id;
            await _context.SaveChangesAsync(CancellationToken.None);

            return Ok();
        }

        /// <summary>
        /// Links an existing application as the overtime application of the work-time
        /// configuration, answering 200, or 404 when the id is unknown or belongs to another
        /// company.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/overtime/setApplication/{id}")]
        public async Task<IActionResult> ConfigurationSetApplicationOvertime(int id)
        {
            // Read once so that the ownership query and GetOrCreateConfiguration work on the same
            // company id.
            var companyId = GuidCompanyId;
            //check that application exist and belongs to company
            var application = await _context.Applications.FirstOrDefaultAsync(c => c.Category.CompanyId == companyId && c.Id == id);
            // The loaded entity is only an existence and ownership check; the route id, not the
            // entity, is what gets stored.
            if (application == null)
                return NotFound();


            // The configuration is fetched only after the check passes, so a 404 never creates or
            // touches it.
            var configuration = await GetOrCreateConfiguration(companyId);
            configuration.OvertimeApplicationId = id;
            await _context.SaveChangesAsync(CancellationToken.None);

            return Ok();
        }

        /// <summary>
        /// Same flow as the overtime setter, but for the acceptance application, and it answers 204
        /// rather than 200.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/acceptance/setApplication/{id}")]
        public async Task<IActionResult> ConfigurationSetApplicationAcceptance(int id)
        {
            var companyId = GuidCompanyId;
            //check that application exist and belongs to company
            var application = await _context.Applications.FirstOrDefaultAsync(c => c.Category.CompanyId == companyId && c.Id == id);
            if (application == null)
                return NotFound();

            var configuration = await GetOrCreateConfiguration(companyId);
            configuration.AcceptanceApplicationId = id;
            await _context.SaveChangesAsync(CancellationToken.None);

            return NoContent();
        }

        #region work time remote acceptance
        /// <summary>
        /// Sets the application used for remote work-time acceptance; 404 when the id does not
        /// match an application of the caller's company, otherwise 204.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime-remote/acceptance/setApplication/{id}")]
        public async Task<IActionResult> ConfigurationSetApplicationWorkTimeRemoteAcceptance(int id)
        {
            var companyId = GuidCompanyId;
            //check that application exist and belongs to company
            var application = await _context.Applications.FirstOrDefaultAsync(c => c.Category.CompanyId == companyId && c.Id == id);
            if (application == null)
                return NotFound();

            var configuration = await GetOrCreateConfiguration(companyId);
            configuration.WorkTimeRemoteAcceptanceApplicationId = id;
            await _context.SaveChangesAsync(CancellationToken.None);

            return NoContent();
        }

        /// <summary>
        /// Toggles the remote acceptance flag; the request carries no target value, so each call
        /// inverts the stored state and two calls put it back where it was.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime-remote/acceptance/switch")]
        public async Task<IActionResult> ConfigurationSetApplicationWorkTimeRemoteAcceptanceSwitch()
        {
            var configuration = await GetOrCreateConfiguration(GuidCompanyId);
            // The new value depends on the stored one, so a client that wants a given state must
            // know the current one before calling.
            configuration.WorkTimeRemoteAcceptanceApplicationSwitch = !configuration.WorkTimeRemoteAcceptanceApplicationSwitch;
            await _context.SaveChangesAsync(CancellationToken.None);

            return NoContent();
        }
        #endregion

        #region work time remote presence acceptance
        /// <summary>
        /// Sets the application used for remote presence acceptance, with the same ownership check
        /// and 404 or 204 results as the other setters.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime-presence-remote/acceptance/setApplication/{id}")]
        public async Task<IActionResult> ConfigurationSetApplicationWorkTimeRemotePresenceAcceptance(int id)
        {
            var companyId = GuidCompanyId;
            //check that application exist and belongs to company
            var application = await _context.Applications.FirstOrDefaultAsync(c => c.Category.CompanyId == companyId && c.Id == id);
            if (application == null)
                return NotFound();

            var configuration = await GetOrCreateConfiguration(companyId);
            configuration.WorkTimeRemotePresenceAcceptanceApplicationId = id;
            await _context.SaveChangesAsync(CancellationToken.None);

            return NoContent();
        }

        /// <summary>
        /// Inverts the remote presence acceptance flag; repeating the call undoes it.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime-presence-remote/acceptance/switch")]
        public async Task<IActionResult> ConfigurationSetApplicationWorkTimeRemotePresenceAcceptanceSwitch()
        {
            var configuration = await GetOrCreateConfiguration(GuidCompanyId);
            configuration.WorkTimeRemotePresenceAcceptanceApplicationSwitch = !configuration.WorkTimeRemotePresenceAcceptanceApplicationSwitch;
            await _context.SaveChangesAsync(CancellationToken.None);

            return NoContent();
        }
        #endregion

        #region work time remote occasional acceptance
        /// <summary>
        /// Sets the application used for occasional remote work acceptance; a foreign or unknown id
        /// returns 404 before any configuration is loaded.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime-remote-occasional/acceptance/setApplication/{id}")]
        public async Task<IActionResult> ConfigurationSetApplicationWorkTimeRemoteOccasionalAcceptance(int id)
        {
            var companyId = GuidCompanyId;
            //check that application exist and belongs to company
            var application = await _context.Applications.FirstOrDefaultAsync(c => c.Category.CompanyId == companyId && c.Id == id);
            if (application == null)
                return NotFound();

            var configuration = await GetOrCreateConfiguration(companyId);
            configuration.WorkTimeRemoteOccasionalAcceptanceApplicationId = id;
            await _context.SaveChangesAsync(CancellationToken.None);

            return NoContent();
        }

        /// <summary>
        /// Inverts the occasional remote acceptance flag on the company configuration and answers
        /// 204.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime-remote-occasional/acceptance/switch")]
        public async Task<IActionResult> ConfigurationSetApplicationWorkTimeRemoteOccasionalAcceptanceSwitch()
        {
            var configuration = await GetOrCreateConfiguration(GuidCompanyId);
            configuration.WorkTimeRemoteOccasionalAcceptanceApplicationSwitch = !configuration.WorkTimeRemoteOccasionalAcceptanceApplicationSwitch;
            await _context.SaveChangesAsync(CancellationToken.None);

            return NoContent();
        }
        #endregion

        #region work time remote presence occasional acceptance
        /// <summary>
        /// Sets the application used for occasional remote presence acceptance, following the same
        /// check, assign and save order as the other setters.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime-presence-occasional-remote/acceptance/setApplication/{id}")]
        public async Task<IActionResult> ConfigurationSetApplicationWorkTimeRemotePresenceOccasionalAcceptance(int id)
        {
            var companyId = GuidCompanyId;
            //check that application exist and belongs to company
            var application = await _context.Applications.FirstOrDefaultAsync(c => c.Category.CompanyId == companyId && c.Id == id);
            if (application == null)
                return NotFound();

            var configuration = await GetOrCreateConfiguration(companyId);
            configuration.WorkTimeRemotePresenceOccasionalAcceptanceApplicationId = id;
            await _context.SaveChangesAsync(CancellationToken.None);

            return NoContent();
        }

        /// <summary>
        /// Inverts the occasional remote presence acceptance flag; each call flips it once.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime-presence-occasional-remote/acceptance/switch")]
        public async Task<IActionResult> ConfigurationSetApplicationWorkTimeRemotePresenceOccasionalAcceptanceSwitch()
        {
            var configuration = await GetOrCreateConfiguration(GuidCompanyId);
            configuration.WorkTimeRemotePresenceOccasionalAcceptanceApplicationSwitch = !configuration.WorkTimeRemotePresenceOccasionalAcceptanceApplicationSwitch;
            await _context.SaveChangesAsync(CancellationToken.None);

            return NoContent();
        }
        #endregion

        #region private exit
        /// <summary>
        /// Inverts the private exit flag; unlike the setter below it needs no application id and
        /// does no lookup.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/privateExit/switch")]
        public async Task<IActionResult> ConfigurationWorkTimeSwitchPrivateExit()
        {
            var configuration = await GetOrCreateConfiguration(GuidCompanyId);
            configuration.PrivateExitApplicationSwitch = !configuration.PrivateExitApplicationSwitch;
            await _context.SaveChangesAsync(CancellationToken.None);

            return NoContent();
        }

        /// <summary>
        /// Sets the private exit application; 404 when the id is not an application in one of the
        /// caller's company categories, 204 after saving.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/privateExit/setApplication/{id}")]
        public async Task<IActionResult> ConfigurationSetApplicationChangePrivateExit(int id)
        {
            var companyId = GuidCompanyId;
            //check that application exist and belongs to company
            var application = await _context.Applications.FirstOrDefaultAsync(c => c.Category.CompanyId == companyId && c.Id == id);
            if (application == null)
                return NotFound();

            var configuration = await GetOrCreateConfiguration(companyId);
            configuration.PrivateExitApplicationId = id;
            await _context.SaveChangesAsync(CancellationToken.None);

            return NoContent();
        }

        #endregion

        #region default applications

        /// <summary>
        /// Creating default application in the default wokr time category if there are no WorkTimeConfiguration.PrivateExitApplicationId (return bad request if there are)
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/privateExit/defaultApplication")]
        public async Task<IActionResult> ConfigurationWorkTimeDefaultApplicationPrivateExit()
        {
            // Flow shared by every default-application endpoint: load the configuration, refuse
            // with 400 when an application is already linked, build one, save, then refresh the
            // cache and notify clients.
            var companyId = GuidCompanyId;
            // The existing link is checked before anything is built, so a second call returns 400
            // and creates no duplicate application.
            var configuration = await GetOrCreateConfiguration(companyId);

            //just in case
            if (configuration.PrivateExitApplicationId != null)
                return BadRequest();

            // The new application is placed in the category returned here, so it belongs to the
            // caller's company like the applications the setters accept.
            var category = await GetOrCreateApplicationCategory(companyId);

            //create default application
            var application = new Domain.Application
            {
                Category = category,
                Name = "Wniosek o akceptacje wyjścia prywatnego",
                Icon = "watch_later",
                AcceptanceQueue = new List<ApplicationAcceptanceQueue>
                {
                    new ApplicationAcceptanceQueue
                    {
                        // Order 0 with a single queue entry makes RoleOrLeader the first and only
                        // acceptance step of the new application.
                        Order = 0,
                        Type = ApplicationAcceptanceType.RoleOrLeader,
                    }
                },
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                NoteAcceptance = NoteFieldOptions.None,
                NoteReject = NoteFieldOptions.Required,
                SubstantiationAccess = ApplicationFieldAccess.Required,
                NumberOfDaysBack = 1,
                TimeRequired = true,
                AllowChangeDates = true,
                Color = "#009688"
            };
            // Setting the navigation property rather than an id lets the save insert the
            // application, its queue entry and the configuration's link together.
            configuration.PrivateExitApplication = application;

            // After this save application.Id holds the key assigned by the database, which the
            // cache filter below relies on; calling the cache before it would filter on the
            // unsaved default id.
            await _context.SaveChangesAsync(CancellationToken.None);

            //add it to cache
            await _applicationCache.LoadByCondition(c => c.Id == application.Id, _context, true, CancellationToken.None);

            //send information about new application
            await _hub.ApplicationCreate(application, CompanyId);


            // 200 is sent only after the save, the cache reload and the hub message have all
            // finished.
            return Ok();
        }
        /// <summary>
        /// Creating default application in the default wokr time category if there are no WorkTimeConfiguration.OvertimeApplicationId (return bad request if there are)
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/overtime/defaultApplication")]
        public async Task<IActionResult> ConfigurationWorkTimeDefaultApplicationOvertime()
        {
            // Same flow as the private exit default, guarded by OvertimeApplicationId instead.
            var companyId = GuidCompanyId;
            // A configuration already holding an overtime application makes the endpoint return
            // 400 right after this load.
            var configuration = await GetOrCreateConfiguration(companyId);

            //just in case
            if (configuration.OvertimeApplicationId != null)
                return BadRequest();

            var category = await GetOrCreateApplicationCategory(companyId);

            //create default application
            var application = new Domain.Application
            {
                Category = category,
                Name = "Nadgodziny",
                Icon = "watch_later",
                AcceptanceQueue = new List<ApplicationAcceptanceQueue>
                {
                    new ApplicationAcceptanceQueue
                    {
                        // One acceptance step, RoleOrLeader, as in the other defaults.
                        Order = 0,
                        Type = ApplicationAcceptanceType.RoleOrLeader,
                    }
                },
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                NoteAcceptance = NoteFieldOptions.None,
                NoteReject = NoteFieldOptions.Required,
                SubstantiationAccess = ApplicationFieldAccess.None,
                NumberOfDaysBack = 1,
                TimeRequired = true,
                Color = "#009688"
            };
            // Compared with the private exit default, this application sets SubstantiationAccess
            // to None and leaves AllowChangeDates unset.
            configuration.OvertimeApplication = application;

            // Saving first gives the new application its key for the cache reload and hub message
            // that follow.
            await _context.SaveChangesAsync(CancellationToken.None);

            //add it to cache
            await _applicationCache.LoadByCondition(c => c.Id == application.Id, _context, true, CancellationToken.None);

            //send information about new application
            await _hub.ApplicationCreate(application, CompanyId);


            // Returns 200 with no body once the application is stored and announced.
            return Ok();
        }

        /// <summary>
        /// Sets the change-location application; same ownership check as the other setters, but it
        /// answers 200 instead of 204.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/changeLocation/setApplication/{id}")]
        public async Task<IActionResult> ConfigurationSetApplicationChangeLocation(int id)
        {
            var companyId = GuidCompanyId;
            //check that application exist and belongs to company
            var application = await _context.Applications.FirstOrDefaultAsync(c => c.Category.CompanyId == companyId && c.Id == id);
            if (application == null)
                return NotFound();

            var configuration = await GetOrCreateConfiguration(companyId);
            configuration.ChangeLocationApplicationId = id;
            await _context.SaveChangesAsync(CancellationToken.None);

            return Ok();
        }

        /// <summary>
        /// Creating default application in the default wokr time category if there are no WorkTimeConfiguration.ChangeLocationApplicationId (return bad request if there are)
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/changeLocation/defaultApplication")]
        public async Task<IActionResult> ConfigurationWorkTimeDefaultApplicationChangeLocation()
        {
            // Creates the default change-location application unless ChangeLocationApplicationId
            // is already set, in which case it returns 400.
            var companyId = GuidCompanyId;
            var configuration = await GetOrCreateConfiguration(companyId);

            //just in case
            if (configuration.ChangeLocationApplicationId != null)
                return BadRequest();

            // The category lookup runs only after the guard, so a refused call leaves categories
            // untouched.
            var category = await GetOrCreateApplicationCategory(companyId);

            //create default application
            var application = new Domain.Application
            {
                Category = category,
                ShowMap = true,
                Name = "Wniosek o dodanie lokalizacji pracy zdalnej",
                Icon = "location_on",
                AcceptanceQueue = new List<ApplicationAcceptanceQueue>
                {
                    new ApplicationAcceptanceQueue
                    {
                        // Single RoleOrLeader acceptance step at order 0.
                        Order = 0,
                        Type = ApplicationAcceptanceType.RoleOrLeader,
                    }
                },
                DateType = ApplicationDateType.Normal,
                DeputyAccess = ApplicationFieldAccess.Optional,
                NoteAcceptance = NoteFieldOptions.None,
                NoteReject = NoteFieldOptions.Required,
                SubstantiationAccess = ApplicationFieldAccess.None,
                NumberOfDaysBack = 1,
                TimeRequired = false,
                Color = "#009688"
            };
            // Unlike the other defaults, this application uses DateType Normal, shows a map and
            // does not require a time.
            configuration.ChangeLocationApplication = application;

            // The insert and the configuration link are written in one save, before the cache and
            // hub steps use the key.
            await _context.SaveChangesAsync(CancellationToken.None);

            //add it to cache
            await _applicationCache.LoadByCondition(c => c.Id == application.Id, _context, true, CancellationToken.None);

            //send information about new application
            await _hub.ApplicationCreate(application, CompanyId);


            // 200 with no body after the save, cache reload and notification.
            return Ok();
        }

        /// <summary>
        /// Creating default application in the default wokr time category if there are no WorkTimeConfiguration.WorkTimeValidatorApplicationId (return bad request if there are)
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/workTimeValidator/defaultApplication")]
        public async Task<IActionResult> ConfigurationWorkTimeDefaultApplicationWorkTimeValidator()
        {
            // Creates the default work-time validator application; 400 when
            // WorkTimeValidatorApplicationId already has a value.
            var companyId = GuidCompanyId;
            var configuration = await GetOrCreateConfiguration(companyId);

            //just in case
            if (configuration.WorkTimeValidatorApplicationId != null)
                return BadRequest();

            // The new application goes into the category returned here, like the other defaults.
            var category = await GetOrCreateApplicationCategory(companyId);

            //create default application
            var application = new Domain.Application
            {
                Category = category,
                Name = "Wniosek o wolne za nadgodziny",
                Icon = "watch_later",
                AcceptanceQueue = new List<ApplicationAcceptanceQueue>
                {
                    new ApplicationAcceptanceQueue
                    {
                        // One acceptance step at order 0, decided by RoleOrLeader.
                        Order = 0,
                        Type = ApplicationAcceptanceType.RoleOrLeader,
                    }
                },
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                NoteAcceptance = NoteFieldOptions.None,
                NoteReject = NoteFieldOptions.Required,
                SubstantiationAccess = ApplicationFieldAccess.None,
                NumberOfDaysBack = 1,
                TimeRequired = true,
                WorkTimeConflict = false,
                Color = "#009688"
            };
            // This is the only default that sets WorkTimeConflict, and it sets it to false.
            configuration.WorkTimeValidatorApplication = application;

            // The key produced by this save is what the cache filter and the hub message below
            // refer to.
            await _context.SaveChangesAsync(CancellationToken.None);

            //add it to cache
            await _applicationCache.LoadByCondition(c => c.Id == application.Id, _context, true, CancellationToken.None);

            //send information about new application
            await _hub.ApplicationCreate(application, CompanyId);


            // Returns 200 once all three steps have completed.
            return Ok();
        }

        /// <summary>
        /// Creating default application in the default wokr time category if there are no WorkTimeConfiguration.EarlyExitApplicationId (return bad request if there are)
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/earlyExit/defaultApplication")]
        public async Task<IActionResult> ConfigurationWorkTimeDefaultApplicationEarly()
        {
            // Creates the default early-exit application; 400 when EarlyExitApplicationId is
            // already filled.
            var companyId = GuidCompanyId;
            var configuration = await GetOrCreateConfiguration(companyId);

            //just in case
            if (configuration.EarlyExitApplicationId != null)
                return BadRequest();

            // Category lookup happens after the guard, so nothing is created when the call is
            // refused.
            var category = await GetOrCreateApplicationCategory(companyId);

            //create default application
            var application = new Domain.Application
            {
                Category = category,
                Name = "Wcześniejsze wyjście z pracy",
                Icon = "watch_later",
                AcceptanceQueue = new List<ApplicationAcceptanceQueue>
                {
                    new ApplicationAcceptanceQueue
                    {
                        // Single RoleOrLeader acceptance step, the same queue as every other
                        // default.
                        Order = 0,
                        Type = ApplicationAcceptanceType.RoleOrLeader,
                    }
                },
                DateType = ApplicationDateType.OneDay,
                DeputyAccess = ApplicationFieldAccess.Optional,
                NoteAcceptance = NoteFieldOptions.None,
                NoteReject = NoteFieldOptions.Required,
                SubstantiationAccess = ApplicationFieldAccess.None,
                NumberOfDaysBack = 1,
                TimeRequired = true,
                Color = "#009688"
            };
            // Its settings match the overtime default apart from name; linking through the
            // navigation property sets EarlyExitApplicationId on save.
            configuration.EarlyExitApplication = application;

            // Must precede the cache reload, which selects the application by the key set here.
            await _context.SaveChangesAsync(CancellationToken.None);

            //add it to cache
            await _applicationCache.LoadByCondition(c => c.Id == application.Id, _context, true, CancellationToken.None);

            //send information about new application
            await _hub.ApplicationCreate(application, CompanyId);


            // 200 with no body after saving, caching and notifying.
            return Ok();
        }
        #endregion

        #region Overtime settings
        /// <summary>
        /// Links an application as the day-collection entry of the company's overtime
        /// configuration, creating that configuration when the company has none.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/overtimeDays/setApplication/{id}")]
        public async Task<IActionResult> ConfigurationSetApplicationOvertimeDays(int id)
        {
            var companyId = GuidCompanyId;
            // FirstAsync throws when no application of this company has the id, so an unknown or
            // foreign id ends the request with an exception instead of a 404.
            var application = await _context.Applications.FirstAsync(c => c.Category.CompanyId == companyId && c.Id == id);

            // The configuration is matched by CompanyId, and the first matching row is the one
            // changed.
            var configuration = await _context.CompanyOvertimeConfigurations
                .FirstOrDefaultAsync(overtimeConfiguration => overtimeConfiguration.CompanyId == companyId);

            // On the company's first overtime setting no row exists yet, so one is built for it
            // here.
            if (configuration == null)
            {
                configuration = new CompanyOvertimeConfiguration(companyId);
                // AddAsync marks the new row as added, so the single save below inserts it
                // together with the application link.
                await _context.CompanyOvertimeConfigurations.AddAsync(configuration);
            }

            // Assigning the loaded entity lets the save fill the foreign key from it, for a new
            // row as well as an existing one.
            configuration.DayCollectApplication = application;
            // Unlike the work-time endpoints above, this save uses the default token rather than
            // CancellationToken.None.
            await _context.SaveChangesAsync();
            return Ok();
        }

        /// <summary>
        /// Same flow as the day-collection setter, but it sets the hour-collection application.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/overtimeHours/setApplication/{id}")]
        public async Task<IActionResult> ConfigurationSetApplicationOvertimeHours(int id)
        {
            var companyId = GuidCompanyId;
            // Throws rather than returning 404 when the id is unknown or belongs to another
            // company.
            var application = await _context.Applications.FirstAsync(c => c.Category.CompanyId == companyId && c.Id == id);

            var configuration = await _context.CompanyOvertimeConfigurations
                .FirstOrDefaultAsync(overtimeConfiguration => overtimeConfiguration.CompanyId == companyId);

            // Builds and adds a configuration row when the company has none, so the assignment
            // below always has a target.
            if (configuration == null)
            {
                configuration = new CompanyOvertimeConfiguration(companyId);
                await _context.CompanyOvertimeConfigurations.AddAsync(configuration);
            }

            // The link is written by the save on the next line, along with the new row when one
            // was added.
            configuration.HourCollectApplication = application;
            await _context.SaveChangesAsync();
            return Ok();
        }

        /// <summary>
        /// Same flow again, this time for the holiday-hour collection application.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/overtimeHolidayHours/setApplication/{id}")]
        public async Task<IActionResult> ConfigurationSetApplicationOvertimeHolidayHours(int id)
        {
            var companyId = GuidCompanyId;
            // An id outside the caller's company makes FirstAsync throw, and nothing is saved.
            var application = await _context.Applications.FirstAsync(c => c.Category.CompanyId == companyId && c.Id == id);

            var configuration = await _context.CompanyOvertimeConfigurations
                .FirstOrDefaultAsync(overtimeConfiguration => overtimeConfiguration.CompanyId == companyId);

            // First use for a company creates its overtime configuration row here.
            if (configuration == null)
            {
                configuration = new CompanyOvertimeConfiguration(companyId);
                await _context.CompanyOvertimeConfigurations.AddAsync(configuration);
            }

            // Only the holiday-hour link changes; the day and hour links already on an existing
            // row are left as they were.
            configuration.HolidayHourCollectApplication = application;
            await _context.SaveChangesAsync();
            return Ok();
        }
        #endregion
    }
}
