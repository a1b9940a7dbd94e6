/*
 * Serves the calendar HTTP API under api/[controller]. It reads and saves calendar settings
 * through the mediator, rebuilds a user's day schedules for a month, and returns one calendar day
 * translated into the user's preferred language. It also stores per-company export view settings
 * as JSON text and handles report and table configurations. Every database query is filtered by
 * GuidCompanyId, so a caller sees and changes only rows of their own company. Report and table
 * configurations own child rows (linked applications and sub-configurations), so removing a
 * configuration removes its children first, and updating one rebuilds the child lists from the
 * request.
 */
using System.Text.Json;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Application.Controllers.Resources;
using Application.CaApplication.CalendarConfigurations.Queries;
using Application.CaApplication.CalendarConfigurations.Commands;
using Application.CaApplication.CalendarConfigurations;
using Application.CaApplication.Calendar.Queries;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Container;
using Application.Abstractions;
using Application.Core.Exceptions;
using Application.Signalr;
using Application.Core.Repositories.Calendar;
using Application.Core.Repositories.Overtimes;
using Application.Core.Repositories;
using Application.Core.Solid.Cache;
using Application.Core.Solid.CalendarDayEntities;
using Application.Core.Models.Dto;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Application.Core.Helpers;
using Application.Extensions;
using Application;

using Domain.CalendarConfigurations;

namespace Presentation.Controllers;

[Authorize]
[Route("api/[controller]")]
public partial class CalendarController : CoreController
{
    /// <summary>
    /// Receives every collaborator by dependency injection. The constructor only stores each one in
    /// a readonly field, so no work or I/O happens while the controller is built.
    /// </summary>
    public CalendarController(IRepositoryWrapper repository,
                              ICache cache,
                              IAppDbContext context,
                              IAppHubService hub,
                              IWorkTimeRepository workTimeRepository,
                              IScheduleRepository scheduleRepository,
                              ICacheService<Domain.WorkTime, WorkTimeCacheModel> workTimeCache,
                              ICacheService<Domain.Application, Domain.ApplicationBase> applicationCache,
                              ICacheService<Domain.UserApplication, UserApplicationCacheModel> userApplicationCache,
                              ILogger<CalendarController> logger,
                              IOvertimeManager overtimeManager,
                              ICalendarEventConflictManager conflictManager,
                              IUserApplicationRepository userApplicationRepository,
                              IApplicationRepository applicationRepository,
                              IUnitOfWork unitOfWork,
                              ICalendarRepository calendarRepository,
                              ICacheManager cacheManager,
                              ICalendarDayService calendarDayService,
                              IApplicationUserRepository applicationUserRepository,
                              IMediator mediator,
                              IConfiguration configuration,
                              IMemoryCache memoryCache,
                              Microsoft.Extensions.Options.IOptions<Domain.ErpSystemSettings> erpSystemSettings,
                              Application.Core.IUserApplicationOvertimeService userApplicationOvertimeService,
                              Application.Core.ITranslateRepository translateRepository,
                              AutoMapper.IMapper mapper)
    {
        _cache = cache;
        _context = context;
        _hub = hub;
        _workTimeRepository = workTimeRepository;
        _scheduleRepository = scheduleRepository;
        _workTimeCache = workTimeCache;
        _applicationCache = applicationCache;
        _userApplicationCache = userApplicationCache;
        _logger = logger;
        _overtimeManager = overtimeManager;
        _conflictManager = conflictManager;
        _userApplicationRepository = userApplicationRepository;
        _applicationRepository = applicationRepository;
        _unitOfWork = unitOfWork;
        _calendarRepository = calendarRepository;
        _cacheManager = cacheManager;
        _calendarDayService = calendarDayService;
        _applicationUserRepository = applicationUserRepository;
        _mediator = mediator;
        _configuration = configuration;
        _memoryCache = memoryCache;
        _userApplicationOvertimeService = userApplicationOvertimeService;
        _repository = repository;
        // IOptions.Value is read once here, so the controller keeps the settings object that was
        // current when it was built.
        _erpSystemSettings = erpSystemSettings.Value;
        _translateRepository = translateRepository;
        _mapper = mapper;
    }

    private readonly IRepositoryWrapper _repository;
    private readonly ICache _cache;
    private readonly IAppDbContext _context;
    private readonly IAppHubService _hub;
    private readonly IWorkTimeRepository _workTimeRepository;
    private readonly IScheduleRepository _scheduleRepository;
    private readonly ICacheService<Domain.WorkTime, WorkTimeCacheModel> _workTimeCache;
    private readonly ICacheService<Domain.Application, ApplicationBase> _applicationCache;
    private readonly ICacheService<Domain.UserApplication, UserApplicationCacheModel> _userApplicationCache;
    private readonly ILogger<CalendarController> _logger;
    private readonly IOvertimeManager _overtimeManager;
    private readonly ICalendarEventConflictManager _conflictManager;
    private readonly IUserApplicationRepository _userApplicationRepository;
    private readonly IApplicationRepository _applicationRepository;
    private readonly IUnitOfWork _unitOfWork;
    private readonly ICalendarRepository _calendarRepository;
    private readonly ICacheManager _cacheManager;
    private readonly ICalendarDayService _calendarDayService;
    private readonly IApplicationUserRepository _applicationUserRepository;
    private readonly IUserApplicationOvertimeService _userApplicationOvertimeService;
    private readonly IMediator _mediator;
    private readonly IConfiguration _configuration;
    private readonly IMemoryCache _memoryCache;
    private readonly Domain.ErpSystemSettings _erpSystemSettings;
    private readonly ITranslateRepository _translateRepository;
    private readonly AutoMapper.IMapper _mapper;

    private const string HolidayEventName = "Święto";
    private const string BreakKeyName = "Przerwa";


    /// <summary>
    /// GetCalendarConfigurationQuery.Instance is one shared query object, because the request
    /// carries no parameters. FromResultAsync builds the HTTP response from the mediator's result.
    /// </summary>
    [Authorize]
    [HttpGet("configuration")]
    public Task<IActionResult> GetCalendarConfiguration() =>
        FromResultAsync(Mediator.Send(GetCalendarConfigurationQuery.Instance));

    /// <summary>
    /// Saving settings needs the edit policy 91. The GET above needs only authentication.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpPut("configuration")]
    public Task<IActionResult> PutCalendarConfiguration([FromBody] PutCalendarConfigurationCommand command) =>
        FromResultAsync(Mediator.Send(command));
    
    /// <summary>
    /// generates time schedules of the days in the month
    /// </summary>
    [Authorize(Policy = AuthRoles.CanCalendar)]
    [HttpGet("day/schedule/{userId}/{year}/{month}")]
    public async Task UpdateCalendarDaySchedules(string userId, int year, int month)
    {
        // The DateTime constructor throws ArgumentOutOfRangeException for a month outside 1–12, so
        // a bad route value fails here before any schedule work. For year 2024 and month 2, the
        // range passed on starts at 2024-02-01 and ends at the date GetLastDayOfMonth returns for
        // it.
        var startDate = new DateTime(year, month, 1);
        // The user is looked up in the cache rather than the database. Only its Id and DisplayName
        // are forwarded to the schedule service together with the caller's company.
        var user = _cache.Find(userId);
        // The method returns no value, so a finished update answers with an empty success
        // response.
        await _calendarDayService.UpdateSchedules(_scheduleRepository,
                                                  startDate,
                                                  startDate.GetLastDayOfMonth(),
                                                  user.Id,
                                                  user.DisplayName,
                                                  GuidCompanyId,
                                                  false);
    }

    [Authorize(Policy = AuthRoles.CanCalendar)]
    [HttpGet("day/{userId}/{year}/{month}/{day}")]
    public async Task<CalendarDayDto> GetCalendarDay(string userId, int year, int month, int day)
    {
        // An impossible date such as day 30 in month 2 makes this constructor throw before the
        // service is called.
        var date = new DateTime(year, month, day);
        var calendarDay = await _calendarDayService.Get(date, userId, GuidCompanyId);

        // A missing day surfaces as a SepException carrying the key calendar_day_not_found, not as
        // a 404 result.
        if (calendarDay == null)
        {
            throw new SepException("calendar_day_not_found");
        }

        // The cached user supplies both the display name shown in the DTO and the preferred
        // language used for translations.
        ApplicationUser user = _cache.Find(userId);
        IReadOnlyDictionary<string, string>? translation = null;
        // The collection expression wraps the single day, because GetTranslationKeys takes a
        // collection of days.
        var calendarTranslationKeys = CalendarDayExtensions.GetTranslationKeys([calendarDay]);

        // The translation store is queried only when the day yields keys. Otherwise translation
        // stays null, and the DTO receives null.
        if (calendarTranslationKeys.Any())
        {
            translation = await _translateRepository.GetTranslationsByLanguageAndKeys(GuidCompanyId, user.GetPreferredLanguage(), calendarTranslationKeys);
        }

        var calendarDayDto = new CalendarDayDto(calendarDay, user.DisplayName, translation);
        return calendarDayDto;
    }

    #region 2024

    [Authorize(Policy = AuthRoles.CanCalendarSaveExportView)]
    [HttpPut("export/view")]
    public async Task<IActionResult> SaveExportViewSettings([FromBody] object json)
    {
        // FindAsync loads and tracks the company row, so the property change below is written by
        // SaveChangesAsync.
        var company = await _context.Companies.FindAsync(GuidCompanyId);
        if (company is null) return NotFound();

        // Whatever JSON the client sent is written back to text with System.Text.Json and stored
        // unchanged. No schema is checked, so any JSON value is accepted.
        company.ExportViewSettings = JsonSerializer.Serialize(json);
        await _context.SaveChangesAsync();

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanCalendarSaveExportView)]
    [HttpDelete("export/view")]
    public async Task<IActionResult> ClearExportViewSettings()
    {
        // ExecuteUpdateAsync sends one UPDATE straight to the database, without loading the entity
        // or going through the change tracker, so no SaveChangesAsync is needed. It still returns
        // Ok when no row matches. The (string?)null cast gives SetProperty a typed value to infer
        // its generic argument from.
        await _context.Companies.Where(x => x.Id == GuidCompanyId).ExecuteUpdateAsync(x =>
            x.SetProperty(company => company.ExportViewSettings, (string?)null));
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanCalendar)]
    [HttpGet("export/view")]
    public async Task<IActionResult> ExportViewSettings()
    {
        // Only the settings column is selected, so the rest of the company row is not loaded.
        var exportView = await _context.Companies
                                       .Where(x => x.Id == GuidCompanyId)
                                       .Select(x => x.ExportViewSettings)
                                       .FirstOrDefaultAsync();
        // Null covers both a company that does not exist and settings that were never saved or
        // were cleared. Both cases answer 204 No Content.
        if (exportView is null)
        {
            return NoContent();
        }

        // Deserializing to object produces a JSON element that is serialized back as it is, so the
        // client gets the same JSON it saved.
        var resource = JsonSerializer.Deserialize<object>(exportView);
        return Ok(resource);
    }

    #endregion

    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpGet("report/configuration/{id}")]
    public async Task<IActionResult> GetReportConfigurationById(int id)
    {
        // The projection runs in the database, and the child collections are reduced to plain
        // lists of ids. An id that belongs to another company gives null, and therefore 404.
        var resource = await _context.CalendarReportConfigurations
            .Where(c => c.Id == id && c.CompanyId == GuidCompanyId)
            .Select(c => new ReportConfigurationResourceGet
            {
                Id = c.Id,
                Name = c.Name,
                Shortcut = c.Shortcut,
                ShowOnPrint = c.ShowOnPrint,
                Lp = c.Lp,
                Applications = c.Applications.Select(application => application.ApplicationId).ToList(),
                SubConfigurations = c.SubConfigurations.Select(sub => sub.SubConfigurationId).ToList(),
            })
            .FirstOrDefaultAsync();

        if (resource == null) return NotFound();
        return Ok(resource);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpGet("report/configuration")]
    public async Task<IActionResult> GetReportConfiguration()
    {
        // The list is ordered by Lp, the position given at creation. The shape differs from the
        // by-id endpoint: children come as objects with an ApplicationId or SubConfigurationId
        // property, and the sub-configurations are named Configurations, not SubConfigurations.
        var query = from c in _context.CalendarReportConfigurations
                    where c.CompanyId == GuidCompanyId
                    orderby c.Lp
                    select new
                    {
                        c.Id,
                        c.Name,
                        c.Shortcut,
                        c.ShowOnPrint,
                        c.Lp,
                        Applications = (from a in c.Applications
                                        select new
                                        {
                                            a.ApplicationId,
                                        }).ToList(),
                        Configurations = (from a in c.SubConfigurations
                                          select new
                                          {
                                              a.SubConfigurationId,
                                          }).ToList(),
                    };
        // ToArrayAsync runs the query, including both nested child lists, before the response is
        // written.
        return Ok(await query.ToArrayAsync());
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpDelete("report/configuration/{id}")]
    public async Task<IActionResult> RemoveReportConfiguration(int id)
    {
        // Both child collections are loaded with Include so they can be marked for deletion in the
        // same SaveChangesAsync as their parent.
        var configuration = await _context.CalendarReportConfigurations
                                          .Include(c => c.Applications)
                                          .Include(c => c.SubConfigurations)
                                          .FirstOrDefaultAsync(c => c.Id == id && c.CompanyId == GuidCompanyId);
        if (configuration == null)
        {
            return NotFound();
        }

        // The Count checks skip RemoveRange when a collection is empty. The parent is still
        // removed.
        if (configuration.Applications.Count > 0)
        {
            _context.RemoveRange(configuration.Applications);
        }

        if (configuration.SubConfigurations.Count > 0)
        {
            _context.RemoveRange(configuration.SubConfigurations);
        }

        _context.CalendarReportConfigurations.Remove(configuration);
        // One SaveChangesAsync commits the child deletions and the parent deletion together.
        await _context.SaveChangesAsync();

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpPut("report/configuration/{id}")]
    public async Task<IActionResult> UpdateReportConfiguration([FromBody] ReportConfigurationResourceCreate resource,
                                                               int id)
    {
        // Validation failures return 400 with the message built from ModelState, before any
        // database access.
        if (!ModelState.IsValid) return BadRequest(ModelState.GetMessage());

        // Including the children makes the current links known to the change tracker, which the
        // list replacements below depend on.
        var configuration = await _context.CalendarReportConfigurations
                                          .Include(c => c.Applications)
                                          .Include(c => c.SubConfigurations)
                                          .FirstOrDefaultAsync(c => c.Id == id && c.CompanyId == GuidCompanyId);

        if (configuration == null)
        {
            return NotFound();
        }

        // Existing sub-configuration links are deleted explicitly, because a new list is assigned
        // below.
        if (configuration.SubConfigurations.Count > 0)
        {
            _context.RemoveRange(configuration.SubConfigurations);
        }

        // Trimming with ?. leaves a null name or shortcut as null. A name of "  Report  " is
        // stored as "Report". Lp is not changed by an update.
        configuration.Name = resource.Name?.Trim();
        configuration.Shortcut = resource.Shortcut?.Trim();
        configuration.ShowOnPrint = resource.ShowOnPrint;
        // The application links are replaced by a new list built from the request ids. The
        // previously loaded links are no longer in the collection. How EF Core then stores them
        // depends on how the relationship is configured.
        configuration.Applications = resource.Applications
                                             .Select(applicationId => new CalendarReportConfigurationApplication
                                             {
                                                 ApplicationId = applicationId
                                             })
                                             .ToList();
        // New sub-configuration links are created from the request ids. They receive their foreign
        // key from the parent navigation when saved.
        configuration.SubConfigurations = resource.SubConfigurations
                                                  .Select(configurationId => new CalendarReportConfigurationRef
                                                  {
                                                      SubConfigurationId = configurationId
                                                  }).ToList();
        // A single save writes the field changes, the removals and the new link rows together.
        await _context.SaveChangesAsync();

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpPost("report/configuration")]
    public async Task<IActionResult> CreateReportConfiguration([FromBody] ReportConfigurationResourceCreate resource)
    {
        // Invalid input is rejected with 400 before Lp is computed or anything is added.
        if (!ModelState.IsValid) return BadRequest(ModelState.GetMessage());

        // DefaultIfEmpty() lets MaxAsync return 0 when the company has no configurations
        // yet. Without it, MaxAsync on an empty set would throw. The first configuration therefore
        // gets Lp 1. With existing Lp values 1, 2 and 5, the new one gets 6.
        var lp = await _context.CalendarReportConfigurations.Where(c => c.CompanyId == GuidCompanyId).Select(c => c.Lp)
                               .DefaultIfEmpty()
                               .MaxAsync();
        lp++;
        // The child link entities are attached through the navigation collections, so EF Core
        // inserts them with the new parent's key in the same save.
        var configuration = new CalendarReportConfiguration
        {
            Lp = lp,
            CompanyId = GuidCompanyId,
            Name = resource.Name?.Trim(),
            Shortcut = resource.Shortcut?.Trim(),
            ShowOnPrint = resource.ShowOnPrint,
            Applications = resource.Applications
                                   .Select(applicationId => new CalendarReportConfigurationApplication
                                   {
                                       ApplicationId = applicationId
                                   })
                                   .ToList(),
            SubConfigurations = resource.SubConfigurations.Select(configurationId => new CalendarReportConfigurationRef
            {
                SubConfigurationId = configurationId
            }).ToList()
        };

        // AddAsync only starts tracking the graph. Nothing reaches the database until
        // SaveChangesAsync.
        await _context.CalendarReportConfigurations.AddAsync(configuration);
        await _context.SaveChangesAsync();
        // The key is generated by the database and filled in on the entity during
        // SaveChangesAsync, so the new id can be returned here.
        return Ok(configuration.Id);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpGet("table")]
    public async Task<IActionResult> GetTableConfiguration()
    {
        // OrderBy placed before Where still becomes a single SQL query that filters by company and
        // sorts by Lp. Description is exposed as Name, and SubApplications are exposed as
        // Applications.
        var configurations = await _context.CalendarTableConfigurations
                                           .OrderBy(c => c.Lp)
                                           .Where(c => c.CompanyId == GuidCompanyId)
                                           .Select(c => new TableConfigurationResourceGet
                                           {
                                               Id = c.Id,
                                               Name = c.Description,
                                               Columns = c.Columns,
                                               Shortcut = c.Shortcut,
                                               ShowOnPrint = c.ShowOnPrint,
                                               Lp = c.Lp,
                                               Filter = c.Filter,
                                               Applications = c.SubApplications
                                                               .Select(a => a.ApplicationId)
                                                               .ToList(),
                                               SubConfigurations = c.SubConfigurations
                                                                    .Select(a => a.SubConfigurationId)
                                                                    .ToList(),
                                           })
                                           .ToListAsync();

        return Ok(configurations);
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpGet("table/{id}")]
    public async Task<IActionResult> GetTableConfigurationById(int id)
    {
        // Uses the same projection as the list endpoint, limited to one id within the caller's
        // company. A miss gives 404.
        var configuration = await _context.CalendarTableConfigurations
                                          .Where(c => c.Id == id && c.CompanyId == GuidCompanyId)
                                          .Select(c => new TableConfigurationResourceGet
                                          {
                                              Id = c.Id,
                                              Name = c.Description,
                                              Columns = c.Columns,
                                              Shortcut = c.Shortcut,
                                              ShowOnPrint = c.ShowOnPrint,
                                              Lp = c.Lp,
                                              Filter = c.Filter,
                                              Applications = c.SubApplications.Select(a => a.ApplicationId).ToList(),
                                              SubConfigurations = c.SubConfigurations.Select(a => a.SubConfigurationId)
                                                                   .ToList(),
                                          })
                                          .FirstOrDefaultAsync();
        if (configuration == null)
        {
            return NotFound();
        }

        return Ok(configuration);
    }
    [Authorize(Policy = AuthRoles.CanAdministrationCalendarEdit)]
    [HttpDelete("table/{id}")]
    public async Task<IActionResult> RemoveTableConfiguration(int id)
    {
        // Loads the application and sub-configuration children so they can be deleted in the same
        // save as the table configuration.
        var configuration = await _context.CalendarTableConfigurations
                                          .Include(c => c.SubApplications)
                                          .Include(c => c.SubConfigurations)
                                          .FirstOrDefaultAsync(c => c.Id == id && c.CompanyId == GuidCompanyId);
        if (configuration == null)
        {
            return NotFound();
        }

        // Empty collections are skipped, but the parent row is still removed below.
        if (configuration.SubApplications.Count > 0)
        {
            _context.RemoveRange(configuration.SubApplications);
        }

        if (configuration.SubConfigurations.Count > 0)
        {
            _context.RemoveRange(configuration.SubConfigurations);
        }

        _context.CalendarTableConfigurations.Remove(configuration);
        // Commits the child deletions and the parent deletion in one SaveChangesAsync.
        await _context.SaveChangesAsync();

        return Ok();
    }

}
