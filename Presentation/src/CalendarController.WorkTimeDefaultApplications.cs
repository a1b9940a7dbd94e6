/*
 * Provides company-scoped administration endpoints that create the default overtime-collection and
 * work-time applications, flip boolean switches on the company's work-time configuration, replace
 * its validator role and group lists, and forward a night-hours export query. Each creation
 * endpoint takes the company from GuidCompanyId, gets the shared "RCP" category through
 * GetOrCreateApplicationCategory, and builds an application with fixed settings. It attaches that
 * application to a found-or-new configuration row and saves everything in one SaveChangesAsync
 * call. Only after the save does it reload the new application into _applicationCache by Id. The
 * work-time variants then also announce it through _hub.
 */
using Application.Abstractions;
using Application.CaApplication.Calendar.Queries;
using Application.CaDomain;
using Application.Controllers.Resources;
using Application.Core.Authorization;
using Application.Signalr;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Domain.Overtimes;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Presentation.Controllers
{
    public partial class CalendarController : CoreController
    {
        /// <summary>
        /// Creates the hourly overtime-collection application and links it to the company's
        /// CompanyOvertimeConfiguration as HourCollectApplication. It answers 400 with a message if
        /// that link already exists, so each company gets at most one such application through this
        /// endpoint.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/overtimeHours/defaultApplication")]
        public async Task<IActionResult> ConfigurationWorkTimeDefaultApplicationOvertimeHours()
        {
            //Pobieranie firmy
            Guid companyId = GuidCompanyId;

            //Sprawdzenie lub utworzenie grupa wniosków dla przepracowanych godzin
            ApplicationCategory applicationCategory = await GetOrCreateApplicationCategory(companyId);

            //Utworzenie wniosku
            Domain.Application application = new Domain.Application
            {
                Category = applicationCategory,
                Name = "Odbiór nadgodzin (godzinowy)",
                AcceptanceQueue = new List<ApplicationAcceptanceQueue>
                {
                    new ApplicationAcceptanceQueue
                    {
                        // A single acceptance step at Order 0 means one approval of type
                        // Substitute decides the application.
                        Order = 0,
                        Type = Domain.ApplicationAcceptanceType.Substitute
                    }
                },
                DateType = Domain.ApplicationDateType.Normal,
                DeputyAccess = Domain.ApplicationFieldAccess.Optional,
                NoteAcceptance = Domain.NoteFieldOptions.None,
                NoteReject = Domain.NoteFieldOptions.Required,
                SubstantiationAccess = Domain.ApplicationFieldAccess.Optional,
                NumberOfDaysBack = 31,
                NotEarlierThanTheCurrentMonth = true,
                TimeRequired = true,
                WorkTimeConflict = true,
                Color = "#673AB7",
            };


            // FirstOrDefaultAsync yields null when the company has no overtime configuration yet,
            // and the next block handles that case.
            CompanyOvertimeConfiguration? configuration =
                await _context.CompanyOvertimeConfigurations
                    .FirstOrDefaultAsync(overtimeConfiguration =>
                        overtimeConfiguration.CompanyId == companyId);
            
            if (configuration is null)
            {
                // The new configuration carries only the company id; the application links are
                // filled in below.
                configuration = new CompanyOvertimeConfiguration(companyId);
                
                // Registering the new configuration with the context lets the later
                // SaveChangesAsync insert it together with the application.
                await _context.CompanyOvertimeConfigurations.AddAsync(configuration);
            }

            // The check runs after the application and category have been built in memory.
            // Returning here skips SaveChangesAsync, so neither the application nor a newly built
            // category is persisted.
            if (configuration.HourCollectApplicationId != null)
            {
                return BadRequest("Configuration already exists");
            }
            
            // Assigning the navigation is enough to insert the application; EF Core also picks up
            // its acceptance queue and any new category reachable from it, and fills
            // HourCollectApplicationId when it saves.
            configuration.HourCollectApplication = application;

            // One save writes the configuration (when new), the application, its acceptance queue
            // entry and the category (when new).
            await _context.SaveChangesAsync();

            // This must follow SaveChangesAsync so that the application row, and the Id read in
            // the predicate, exist in the database when the cache reloads by condition.
            await _applicationCache.LoadByCondition(c => c.Id == application.Id, _context, true);

            return Ok();
        }
        
        /// <summary>
        /// Same flow as the hourly endpoint, but the acceptance step type is Holidays and the
        /// result goes into HolidayHourCollectApplication. The duplicate check is on
        /// HolidayHourCollectApplicationId.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/overtimeHolidayHours/defaultApplication")]
        public async Task<IActionResult> ConfigurationWorkTimeDefaultApplicationOvertimeHolidayHours()
        {
            //Pobieranie firmy
            Guid companyId = GuidCompanyId;

            //Sprawdzenie lub utworzenie grupa wniosków dla przepracowanych godzin
            ApplicationCategory applicationCategory = await GetOrCreateApplicationCategory(companyId);

            //Utworzenie wniosku
            Domain.Application application = new Domain.Application
            {
                Category = applicationCategory,
                Name = "Odbiór nadgodzin za pracę w dni wolne od pracy (godzinowy)",
                AcceptanceQueue = new List<ApplicationAcceptanceQueue>
                {
                    new ApplicationAcceptanceQueue
                    {
                        // Unlike the other creation endpoints, the single step here is of type
                        // Holidays rather than Substitute.
                        Order = 0,
                        Type = Domain.ApplicationAcceptanceType.Holidays
                    }
                },
                DateType = Domain.ApplicationDateType.Normal,
                DeputyAccess = Domain.ApplicationFieldAccess.Optional,
                NoteAcceptance = Domain.NoteFieldOptions.None,
                NoteReject = Domain.NoteFieldOptions.Required,
                SubstantiationAccess = Domain.ApplicationFieldAccess.Optional,
                NumberOfDaysBack = 31,
                NotEarlierThanTheCurrentMonth = true,
                TimeRequired = true,
                WorkTimeConflict = true,
                Color = "#673AB7",
            };
            
            // Same lookup as the hourly endpoint. Both endpoints share one
            // CompanyOvertimeConfiguration row per company and only fill different links on it.
            CompanyOvertimeConfiguration? configuration =
                await _context.CompanyOvertimeConfigurations
                    .FirstOrDefaultAsync(overtimeConfiguration =>
                        overtimeConfiguration.CompanyId == companyId);
            
            if (configuration is null)
            {
                configuration = new CompanyOvertimeConfiguration(companyId);
                
                await _context.CompanyOvertimeConfigurations.AddAsync(configuration);
            }

            // Only the holiday link is checked, so this succeeds even when the hourly or day
            // application is already configured.
            if (configuration.HolidayHourCollectApplicationId != null)
            {
                return BadRequest("Configuration already exists");
            }
            
            // EF Core sets HolidayHourCollectApplicationId from this navigation during the save.
            configuration.HolidayHourCollectApplication = application;

            await _context.SaveChangesAsync();

            // Reloads only the new application into the cache, after it has been saved.
            await _applicationCache.LoadByCondition(c => c.Id == application.Id, _context, true);

            return Ok();
        }
        
        /// <summary>
        /// Creates the day-based collection application. It differs from the hourly one in having
        /// TimeRequired set to false and in filling DayCollectApplication on the overtime
        /// configuration.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/overtimeDays/defaultApplication")]
        public async Task<IActionResult> ConfigurationWorkTimeDefaultApplicationOvertimeDays()
        {
            //Pobieranie firmy
            Guid companyId = GuidCompanyId;

            //Sprawdzenie lub utworzenie grupa wniosków dla przepracowanych godzin
            ApplicationCategory applicationCategory = await GetOrCreateApplicationCategory(companyId);

            //Utworzenie wniosku
            Domain.Application application = new Domain.Application
            {
                Category = applicationCategory,
                Name = "Odbiór nadgodzin za soboty (jednodniowy)",
                AcceptanceQueue = new List<ApplicationAcceptanceQueue>
                {
                    new ApplicationAcceptanceQueue
                    {
                        // A single Substitute step at Order 0, as in the hourly application.
                        Order = 0,
                        Type = Domain.ApplicationAcceptanceType.Substitute
                    }
                },
                DateType = Domain.ApplicationDateType.Normal,
                DeputyAccess = Domain.ApplicationFieldAccess.Optional,
                NoteAcceptance = Domain.NoteFieldOptions.None,
                NoteReject = Domain.NoteFieldOptions.Required,
                SubstantiationAccess = Domain.ApplicationFieldAccess.Optional,
                NumberOfDaysBack = 31,
                NotEarlierThanTheCurrentMonth = true,
                TimeRequired = false,
                WorkTimeConflict = true,
                Color = "#673AB7",
            };

            // The same per-company configuration row as the two hour-based endpoints.
            CompanyOvertimeConfiguration? configuration =
                await _context.CompanyOvertimeConfigurations
                    .FirstOrDefaultAsync(overtimeConfiguration =>
                        overtimeConfiguration.CompanyId == companyId);
            
            if (configuration is null)
            {
                configuration = new CompanyOvertimeConfiguration(companyId);
                
                await _context.CompanyOvertimeConfigurations.AddAsync(configuration);
            }

            // Guards only the day link; the other two links on the same row are not consulted.
            if (configuration.DayCollectApplicationId != null)
            {
                return BadRequest("Configuration already exists");
            }
            
            // The application and any new category become part of the save through this
            // navigation.
            configuration.DayCollectApplication = application;

            await _context.SaveChangesAsync();

            // The cache load runs after the save, for the same reason as in the other creation
            // endpoints.
            await _applicationCache.LoadByCondition(c => c.Id == application.Id, _context, true);

            return Ok();
        }
        
        
        /// <summary>
        /// Endpoint tworzy domyslny wniosek akceptacji
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/acceptance/defaultApplication")]
        public async Task<IActionResult> ConfigurationWorkTimeDefaultApplicationAcceptance()
        {
            // The work-time creation endpoints use WorkTimeConfiguration rather than
            // CompanyOvertimeConfiguration, and they check for an existing application before
            // building the category or application.
            Guid companyId = GuidCompanyId;

            //Sprawdzanie lub tworzenie konfiguracji firmy
            Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(companyId);

            // A bare 400 with no message. GetOrCreateConfiguration may already have added a new
            // configuration to the context, but returning here skips the save.
            if (configuration.AcceptanceApplicationId != null)
                return BadRequest();

            //Sprawdzanie lub tworzenie kategorii
            Domain.ApplicationCategory category = await GetOrCreateApplicationCategory(companyId);

            //Utworzenie wniosku
            Domain.Application application = new Domain.Application
            {
                Category = category,
                Name = "Akceptacja RCP",
                Icon = "watch_later",
                AcceptanceQueue = new List<Domain.ApplicationAcceptanceQueue>
                {
                    new ApplicationAcceptanceQueue
                    {
                        // One Substitute step at Order 0. NumberOfDaysBack is 1 here against 31 in
                        // the overtime applications, and NotEarlierThanTheCurrentMonth and
                        // WorkTimeConflict are left at their defaults.
                        Order = 0,
                        Type = Domain.ApplicationAcceptanceType.Substitute,
                    }
                },
                DateType = Domain.ApplicationDateType.Normal,
                DeputyAccess = Domain.ApplicationFieldAccess.Optional,
                NoteAcceptance = Domain.NoteFieldOptions.None,
                NoteReject = Domain.NoteFieldOptions.Required,
                SubstantiationAccess = Domain.ApplicationFieldAccess.Optional,
                NumberOfDaysBack = 1,
                TimeRequired = true,
                Color = "#009688"
            };

            //Przypisanie wniosku do konfiguracji
            configuration.AcceptanceApplication = application;

            // A single save inserts the configuration (when it was just created), the application,
            // its queue entry and the category (when new).
            await _context.SaveChangesAsync();

            // Runs after the save so the cache can read the stored application by its Id.
            await _applicationCache.LoadByCondition(c => c.Id == application.Id, _context, true);

            // The hub is notified last, after persistence and caching, so the application it
            // announces already exists. The overtime endpoints above send no such notification.
            await _hub.ApplicationCreate(application, CompanyId);

            return Ok();
        }
        
        /// <summary>
        /// Endpoint tworzy domyslny wniosek nieobecnosci
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/absence/defaultApplication")]
        public async Task<IActionResult> ConfigurationWorkTimeDefaultApplicationAbsence()
        {
            // Same sequence as the acceptance endpoint, but it fills AbsenceApplication.
            Guid companyId = GuidCompanyId;

            //Sprawdzanie lub tworzenie konfiguracji firmy
            Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(companyId);

            // At most one absence application per company through this endpoint; a second call
            // gets a 400 with no body.
            if (configuration.AbsenceApplicationId != null)
                return BadRequest();

            //Sprawdzanie lub tworzenie kategorii
            Domain.ApplicationCategory category = await GetOrCreateApplicationCategory(companyId);

            //Utworzenie wniosku
            Domain.Application application = new Domain.Application
            {
                Category = category,
                Name = "Nieobecność",
                Icon = "watch_later",
                AcceptanceQueue = new List<ApplicationAcceptanceQueue>
                {
                    new ApplicationAcceptanceQueue
                    {
                        // A single Substitute step, matching the acceptance and lateness
                        // applications.
                        Order = 0,
                        Type = ApplicationAcceptanceType.Substitute,
                    }
                },
                DateType = Domain.ApplicationDateType.Normal,
                DeputyAccess = Domain.ApplicationFieldAccess.Optional,
                NoteAcceptance = Domain.NoteFieldOptions.None,
                NoteReject = Domain.NoteFieldOptions.Required,
                SubstantiationAccess = Domain.ApplicationFieldAccess.Optional,
                NumberOfDaysBack = 1,
                TimeRequired = true,
                Color = "#009688"
            };

            //Przypisanie wniosku do konfiguracji
            configuration.AbsenceApplication = application;

            // Saves the configuration link and the new application together.
            await _context.SaveChangesAsync();

            // Reloads the saved application into the cache by Id.
            await _applicationCache.LoadByCondition(c => c.Id == application.Id, _context, true);

            // Announces the saved application through the hub.
            await _hub.ApplicationCreate(application, CompanyId);

            // Only this creation endpoint returns the new application's Id in the response; the
            // others return an empty 200.
            return Ok(application.Id);
        }

        /// <summary>
        /// Endpoint tworzy domyslny wniosek spoznien
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/lateness/defaultApplication")]
        public async Task<IActionResult> ConfigurationWorkTimeDefaultApplicationLateness()
        {
            // Same sequence as the acceptance and absence endpoints, filling LatenessApplication.
            Guid companyId = GuidCompanyId;

            //Sprawdzanie lub tworzenie konfiguracji firmy
            Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(companyId);

            // Rejects the call with 400 when a lateness application is already linked.
            if (configuration.LatenessApplicationId != null)
                return BadRequest();

            //Sprawdzanie lub tworzenie kategorii
            Domain.ApplicationCategory category = await GetOrCreateApplicationCategory(companyId);

            //Utworzenie wniosku
            Domain.Application application = new Domain.Application
            {
                Category = category,
                Name = "Spóźnienie",
                Icon = "watch_later",
                AcceptanceQueue = new List<ApplicationAcceptanceQueue>
                {
                    new ApplicationAcceptanceQueue
                    {
                        // A single Substitute step at Order 0.
                        Order = 0,
                        Type = ApplicationAcceptanceType.Substitute,
                    }
                },
                DateType = Domain.ApplicationDateType.Normal,
                DeputyAccess = Domain.ApplicationFieldAccess.Optional,
                NoteAcceptance = Domain.NoteFieldOptions.None,
                NoteReject = Domain.NoteFieldOptions.Required,
                SubstantiationAccess = Domain.ApplicationFieldAccess.Optional,
                NumberOfDaysBack = 1,
                TimeRequired = true,
                Color = "#009688"
            };

            //Przypisanie wniosku do konfiguracji
            configuration.LatenessApplication = application;

            // Persists the link and the new application in one call.
            await _context.SaveChangesAsync();

            // Cache reload after the save, keyed on the stored Id.
            await _applicationCache.LoadByCondition(c => c.Id == application.Id, _context, true);

            // Hub notification comes last, as in the other work-time endpoints.
            await _hub.ApplicationCreate(application, CompanyId);

            // An empty 200; unlike the absence endpoint, the Id is not returned.
            return Ok();
        }

        /// <summary>
        /// Sprawdza lub tworzy domyslna kategorie wnioskow
        /// </summary>
        private async Task<ApplicationCategory> GetOrCreateApplicationCategory(Guid companyId)
        {
            // Every creation endpoint shares this lookup, so a company reuses a single category
            // named "RCP". If several match, FirstOrDefaultAsync takes the first row the query
            // returns.
            ApplicationCategory? category = await _context.ApplicationCategories
                .FirstOrDefaultAsync(c => c.CompanyId == companyId && c.Name == "RCP");

            // The new category is not added to the context here. It is inserted only when it
            // becomes reachable from a tracked entity through an application's Category
            // navigation; if the caller returns early, it is discarded.
            if (category == null)
            {
                // The category is built active and scoped to the company, under the same name the
                // lookup searches for.
                category = new ApplicationCategory { Active = true, CompanyId = companyId, Name = "RCP" };
            }

            // The result is either a tracked row from the database or an untracked new instance.
            return category;
        }

        /// <summary>
        /// Sprawdza lub tworzy konfiguracje aplikacji
        /// </summary>
        private async Task<Domain.WorkTimeConfiguration> GetOrCreateConfiguration(Guid companyId)
        {
            // The four Includes load the current validator and overtime role and group rows. The
            // destination endpoints need them to remove the old rows; without the Includes those
            // collections would not be loaded from the database.
            WorkTimeConfiguration? configuration = await _context.WorkTimeConfigurations
                .Include(x => x.OvertimeApplicationRoles)
                .Include(x => x.OvertimeApplicationGroups)
                .Include(x => x.ValidatorApplicationRoles)
                .Include(x => x.ValidatorApplicationGroups)
                .FirstOrDefaultAsync(c => c.CompanyId == companyId);

            // When the company has no work-time configuration, a new one is created so that
            // callers never receive null.
            if (configuration == null)
            {
                configuration = new WorkTimeConfiguration { CompanyId = companyId };
                // Adding it to the context makes the caller's SaveChangesAsync insert it.
                // Endpoints that return before saving leave it unsaved.
                await _context.AddAsync(configuration);
            }

            return configuration;
        }

        /// <summary>
        /// Flips a flag on the company's work-time configuration. Each call inverts the stored
        /// value, so two calls restore it. For a company without a configuration, the first call
        /// creates one with the flag inverted from its default.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/lateness/switch")]
        public async Task<IActionResult> ConfigurationWorkTimeSwitchLateness()
        {
            Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(GuidCompanyId);

            // Read-modify-write: the new value depends on the one just loaded, not on anything in
            // the request.
            configuration.LatenessApplicationSwitch = !configuration.LatenessApplicationSwitch;

            await _context.SaveChangesAsync();

            return Ok();
        }

        /// <summary>
        /// Inverts OvertimeApplicationSwitch, creating the configuration first if needed.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/overtime/switch")]
        public async Task<IActionResult> ConfigurationWorkTimeSwitchOvertime()
        {
            Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(GuidCompanyId);

            // The flag is stored as the opposite of its loaded value.
            configuration.OvertimeApplicationSwitch = !configuration.OvertimeApplicationSwitch;

            await _context.SaveChangesAsync();

            return Ok();
        }

        /// <summary>
        /// Replaces the validator-application roles and groups with the ids in the body. Existing
        /// rows are deleted and new ones are built from the lists, so an empty list clears that
        /// side entirely.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpPost("configuration/workTime/validatorValidator/configureDestination")]
        public async Task<IActionResult> ConfigurationValidatorValidatorDestination([FromBody] Application.Core.Models.Dto.WorkTimeValidatorDestinationDto dto)
        {
            // Any exception from loading, building or saving is rethrown as a SepException that
            // carries only the original message.
            try
            {
                // The loaded configuration includes ValidatorApplicationRoles and
                // ValidatorApplicationGroups, which the next two lines remove.
                Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(GuidCompanyId);
                // RemoveRange only marks the old rows for deletion; they are deleted by the
                // SaveChangesAsync below, together with the inserts.
                _context.WorkTimeConfigurationValidatorApplicationRoles.RemoveRange(configuration.ValidatorApplicationRoles);
                _context.WorkTimeConfigurationValidatorApplicationGroups.RemoveRange(configuration.ValidatorApplicationGroups);

                List<Domain.WorkTimeConfigurationValidatorApplicationRole> roles = new();
                List<Domain.WorkTimeConfigurationValidatorApplicationGroup> groups = new();

                // A null RoleIds makes this foreach throw, and the catch turns that into a
                // SepException.
                foreach (int roleId in dto.RoleIds!)
                {
                    // Each row gets only its role id; the link to the configuration is set when
                    // the list is assigned to the configuration's collection.
                    roles.Add(new Domain.WorkTimeConfigurationValidatorApplicationRole(roleId));
                }

                // A null GroupIds throws here in the same way. Duplicate ids in the body produce
                // duplicate rows.
                foreach (int groupId in dto.GroupIds!)
                {
                    groups.Add(new Domain.WorkTimeConfigurationValidatorApplicationGroup(groupId));
                }

                // Assigning the new lists makes EF Core treat their entries as inserts on the next
                // save.
                configuration.ValidatorApplicationRoles = roles;
                configuration.ValidatorApplicationGroups = groups;

                // Deletions and inserts are written in one save.
                await _context.SaveChangesAsync();
                return Ok();
            }
            catch (Exception e)
            {
                // Only e.Message is passed on, so the original exception type and stack trace are
                // not kept.
                throw new Application.Core.Exceptions.SepException(e.Message);
            }
        }

        /// <summary>
        /// Same replace-all flow as the endpoint above, but it works on OvertimeApplicationRoles
        /// and OvertimeApplicationGroups and their WorkTimeValidatorRole and WorkTimeValidatorGroup
        /// entities.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpPost("configuration/workTime/overtimeValidator/configureDestination")]
        public async Task<IActionResult> ConfigurationOvertimeValidatorDestination([FromBody] Application.Core.Models.Dto.WorkTimeValidatorDestinationDto dto)
        {
            // Wraps any failure in a SepException that carries only the message, as above.
            try
            {

                // The configuration comes back with OvertimeApplicationRoles and
                // OvertimeApplicationGroups loaded, so the old rows can be removed.
                Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(GuidCompanyId);
                // Marks the existing overtime role and group rows for deletion on the next save.
                _context.WorkTimeValidatorRoles.RemoveRange(configuration.OvertimeApplicationRoles);
                _context.WorkTimeValidatorGroups.RemoveRange(configuration.OvertimeApplicationGroups);

                List<Domain.WorkTimeValidatorRole> roles = new();
                List<Domain.WorkTimeValidatorGroup> groups = new();

                // Null RoleIds or GroupIds throw here and end up as a SepException.
                foreach (int roleId in dto.RoleIds!)
                {
                    roles.Add(new Domain.WorkTimeValidatorRole(roleId));
                }

                foreach (int groupId in dto.GroupIds!)
                {
                    groups.Add(new Domain.WorkTimeValidatorGroup(groupId));
                }

                // The new lists replace the removed ones and are inserted on save.
                configuration.OvertimeApplicationRoles = roles;
                configuration.OvertimeApplicationGroups = groups;

                // One save deletes the old rows and inserts the new ones.
                await _context.SaveChangesAsync();
                return Ok();
            }
            catch (Exception e)
            {
                // Only the message of the caught exception survives.
                throw new Application.Core.Exceptions.SepException(e.Message);
            }
        }

        /// <summary>
        /// Inverts WorkTimeValidatorApplicationSwitch, creating the configuration if the company
        /// has none.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/workTimeValidator/switch")]
        public async Task<IActionResult> ConfigurationWorkTimeSwitchWorkTimeValidator()
        {
            Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(GuidCompanyId);

            // The new value is the negation of the loaded one.
            configuration.WorkTimeValidatorApplicationSwitch = !configuration.WorkTimeValidatorApplicationSwitch;

            await _context.SaveChangesAsync();

            return Ok();
        }

        /// <summary>
        /// Inverts EarlyExitApplicationSwitch, using the same create-if-missing flow.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/earlyExit/switch")]
        public async Task<IActionResult> ConfigurationWorkTimeSwitchEarlyExit()
        {
            Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(GuidCompanyId);

            // Each call flips the flag; it does not set a value from the request.
            configuration.EarlyExitApplicationSwitch = !configuration.EarlyExitApplicationSwitch;

            await _context.SaveChangesAsync();

            return Ok();
        }
        
        /// <summary>
        /// Inverts AbsenceApplicationGenerateImmediatelySwitch on the company's work-time
        /// configuration.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/absence/generateImmediately/switch")]
        public async Task<IActionResult> ConfigurationWorkTimeSwitchGenerateImmediatelyAbsence()
        {
            Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(GuidCompanyId);

            // The stored value is the opposite of the loaded one.
            configuration.AbsenceApplicationGenerateImmediatelySwitch = !configuration.AbsenceApplicationGenerateImmediatelySwitch;

            await _context.SaveChangesAsync();

            return Ok();
        }
        
        /// <summary>
        /// Inverts WorkTimeValidatorGenerateImmediatelySwitch using the same read-flip-save
        /// sequence.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/workTimeValidator-generateImmediately/switch")]
        public async Task<IActionResult> ConfigurationWorkTimeSwitchGenerateImmediatelyWorkTimeValidator()
        {
            Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(GuidCompanyId);

            // The flag is negated from its loaded value.
            configuration.WorkTimeValidatorGenerateImmediatelySwitch = !configuration.WorkTimeValidatorGenerateImmediatelySwitch;

            await _context.SaveChangesAsync();

            return Ok();
        }
        
        /// <summary>
        /// This route inverts EarlyExitApplicationGenerateImmediatelySwitch.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/generateImmediately/switch")]
        public async Task<IActionResult> ConfigurationWorkTimeSwitchGenerateImmediately()
        {
            Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(GuidCompanyId);

            // Each call negates the current value of the early-exit immediate-generation flag.
            configuration.EarlyExitApplicationGenerateImmediatelySwitch = !configuration.EarlyExitApplicationGenerateImmediatelySwitch;

            await _context.SaveChangesAsync();

            return Ok();
        }

        /// <summary>
        /// Inverts AcceptanceApplicationSwitch. Unlike most switch endpoints, it answers 204 rather
        /// than 200.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/acceptance/switch")]
        public async Task<IActionResult> ConfigurationWorkTimeSwitchAcceptance()
        {
            Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(GuidCompanyId);

            // The flag is negated from its loaded value.
            configuration.AcceptanceApplicationSwitch = !configuration.AcceptanceApplicationSwitch;

            await _context.SaveChangesAsync();

            // An empty 204 response.
            return NoContent();
        }

        /// <summary>
        /// Inverts AbsenceApplicationSwitch and also answers 204.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
        [HttpGet("configuration/workTime/absence/switch")]
        public async Task<IActionResult> ConfigurationWorkTimeSwitchAbsence()
        {
            Domain.WorkTimeConfiguration configuration = await GetOrCreateConfiguration(GuidCompanyId);

            // Each call negates the stored flag.
            configuration.AbsenceApplicationSwitch = !configuration.AbsenceApplicationSwitch;

            await _context.SaveChangesAsync();

            // An empty 204 response, as in the acceptance switch.
            return NoContent();
        }

        /// <summary>
        /// Unlike the configuration endpoints, this one requires the CanCalendar policy. It hands
        /// the query body to the mediator and turns the result into the response through
        /// FromResultAsync.
        /// </summary>
        [Authorize(Policy = AuthRoles.CanCalendar)]
        [HttpPost("export/night-hours")]
        public Task<IActionResult> GetNightHoursPeriodically([FromBody] GetNightHoursByBillingPeriodQuery query)
        {
            // The Task is returned without being awaited here; FromResultAsync receives the
            // pending mediator call.
            return FromResultAsync(Mediator.Send(query));
        }

        // Helpers
        private static Application.Core.Repositories.Overtimes.UserOvertimeBalance BriefToBalanceSelector(
                IGrouping<DateTime, UserApplicationOvertimeBalance> dayBalances,
                ILookup<DateTime, UserApplicationOvertimeCollect> collectsByDate)
        {
            // Builds a brief for a single day: the group key is used as both start and end date.
            // The collects come from the lookup under the same key, which yields an empty sequence
            // when that day has none.
            var brief = dayBalances.AsEnumerable().CreateBrief(dayBalances.Key.ToDateOnly(), dayBalances.Key.ToDateOnly(), collectsByDate[dayBalances.Key],
                null, false);

            // Each total becomes milliseconds. A day total of 1.5 gives
            // TimeSpan.FromDays(1.5).TotalMilliseconds = 129600000, and a time total of 2 hours
            // gives 7200000. DaysFromHolidays takes its value from TotalDaysFromUserApplications.
            return new()
            {
                DaysFromHolidays = TimeSpan.FromDays(brief.TotalDaysFromUserApplications).TotalMilliseconds,
                HoursFromBusinessDays = brief.TotalTimeFromUserApplication.TotalMilliseconds,
                HoursFromHolidays = brief.TotalTimeFromHolidayUserApplication.TotalMilliseconds,
            };
        }
    }
}
