/*
 * Exposes administrative and maintenance endpoints under one route. Each action either calls a
 * repository or service inline, enqueues a Hangfire job and returns at once, sends a command
 * through the base controller's Mediator, or changes rows directly through the database context.
 * Many actions read the current company and user from the base controller (GuidCompanyId,
 * CompanyId, UserId) or from ICurrentUserService and pass them into the call, because the services
 * below receive the company explicitly. The bulk-clearing actions run set-based SQL that bypasses
 * the change tracker, so some of them afterwards reload in-memory caches and tell connected
 * clients to reload.
 */
using System.Net.Mail;
using Application.Controllers;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.BackgroundTasks;
using Application.Core.Container;
using Application.Core.Email;
using Application.Core.Exceptions;
using Application.Core.Repositories;
using Application.Core.Repositories.Group;
using Application.Core.Repositories.Job;
using Application.Core.Repositories.Overtimes;
using Application.Core.Service;
using Application.Core.Solid.Cache;
using ePracownik_crypto.Crypto;
using Hangfire;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using System.Linq.Expressions;
using Application.Abstractions;
using Application.Core.Repositories.Calendar;
using Application.CaApplication.PatternPeriods;
using Application.CaApplication.Shared.Commands.SharedRemoveWizardApplicationDuplicates;
using Application.CaApplication.WorkTimes.Commands.RecalculateRoundsWorkTime;
using Application.Signalr;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Domain.Hr;

namespace Presentation.Controllers;

/// <summary>
/// Routes resolve to api/Values. With ApiController, invalid model binding returns 400 before the
/// action runs, and complex parameters are bound from the body.
/// </summary>
[Route("api/[controller]")]
[ApiController]
public class ValuesController : CoreController
{
    /// <summary>
    /// All of these are set only by the constructor. Each action uses just a few of them.
    /// </summary>
    private readonly IEmailService _emailService;
    private readonly IAppHubService _hubService;
    private readonly IAppDbContext _context;
    private readonly IOvertimeManager _overtimeManager;
    private readonly IImportRepository _importRepository;
    private readonly IServiceManager _serviceManager;
    private readonly IApplicationRepository _applicationRepository;
    private readonly IUserApplicationRepository _userApplicationRepository;
    private readonly ICalendarRepository _calendarRepository;
    private readonly IWorkTimeRepository _workTimeRepository;
    private readonly IJobManager _jobManager;
    private readonly ICompanyRepository _companyRepository;
    private readonly ICurrentUserService _currentUserService;
    private readonly IGroupManager _groupManager;
    private readonly ICache _cache;
    private readonly IApplicationUserRepository _userRepository;
    private readonly IErpService _erpService;
    private readonly IPatternPeriodService _patternPeriodService;

    /// <summary>
    /// The queue goes into the public Queue property, which GetTasks reads. Every other argument
    /// fills the readonly field of the same type.
    /// </summary>
    public ValuesController(IBackgroundTaskQueue queue,
        IEmailService emailService,
        IAppHubService hubService,
        IAppDbContext context,
        IOvertimeManager overtimeManager,
        IImportRepository importRepository,
        IServiceManager serviceManager,
        IApplicationRepository applicationRepository,
        IUserApplicationRepository userApplicationRepository,
        ICalendarRepository calendarRepository,
        IWorkTimeRepository workTimeRepository,
        IJobManager jobManager,
        ICompanyRepository companyRepository,
        ICurrentUserService currentUserService,
        IGroupManager groupManager,
        ICache cache,
        IApplicationUserRepository userRepository,
        IErpService erpService,
        IPatternPeriodService patternPeriodService)
    {
        Queue = queue;
        _emailService = emailService;
        _hubService = hubService;
        _context = context;
        _overtimeManager = overtimeManager;
        _importRepository = importRepository;
        _serviceManager = serviceManager;
        _applicationRepository = applicationRepository;
        _userApplicationRepository = userApplicationRepository;
        _calendarRepository = calendarRepository;
        _workTimeRepository = workTimeRepository;
        _jobManager = jobManager;
        _companyRepository = companyRepository;
        _currentUserService = currentUserService;
        _groupManager = groupManager;
        _cache = cache;
        _userRepository = userRepository;
        _erpService = erpService;
        _patternPeriodService = patternPeriodService;
    }

    public IBackgroundTaskQueue Queue { get; }

    /// <summary>
    /// AllowAnonymous lets this run without a signed-in user. Both text and key come from the query
    /// string and go straight to StringCipherV2.Encrypt, and the cipher text is returned as the 200
    /// body.
    /// </summary>
    [AllowAnonymous]
    [HttpGet("encrypt")]
    public IActionResult EncryptString(string key, string text)
    {
        string cipher = StringCipherV2.Encrypt(text, key);
        return Ok(cipher);
    }

    /// <summary>
    /// The command carries no arguments. The 204 is sent only after Mediator.Send completes, so the
    /// client waits for the whole cleanup.
    /// </summary>
    [HttpGet("wizard-remove-duplicates")]
    [Authorize(Policy = AuthRoles.CanAdministration)]
    public async Task<IActionResult> WizardRemoveDuplicates()
    {
        await Mediator.Send(new SharedRemoveWizardApplicationDuplicatesCommand());

        return NoContent();
    }

    [HttpGet("validate-absence")]
    [Authorize(Policy = AuthRoles.CanAdministration)]
    public async Task<int> ValidateAbsence()
    {
        // The integer from ValidateAbsenceTask becomes the response body unchanged. What it counts
        // is defined by the repository.
        return await _workTimeRepository.ValidateAbsenceTask();
    }

    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet("testMail")]
    public async Task<IActionResult> TestMail()
    {
        try
        {
            // The projection reads only Id, ServiceEmail and Name. FirstAsync throws when the
            // company row is missing, and the general catch below turns that into a 400 with the
            // message.
            var company = await _context.Companies.Select(c => new { c.Id, c.ServiceEmail, c.Name })
                .FirstAsync(c => c.Id == GuidCompanyId);

            // CreateArgs builds the message arguments for this company from the context. The lines
            // below then set the recipient to the company's own service address, with a plain-text
            // subject and body.
            var mail = await _emailService.CreateArgs(GuidCompanyId, _context);
            mail.To = company.ServiceEmail;
            mail.Subject = "Test";
            mail.Body = $"Test from {company.Name}";
            mail.IsBodyHtml = false;

            // Post returns a tuple whose first item signals success. A false value leaves the try
            // block and ends at the bare BadRequest at the bottom.
            var result = await _emailService.Post(mail);
            if (result.Item1) return Ok();
        }
        catch (SmtpException e)
        {
            // SmtpException is caught before Exception because it is the more specific type. Both
            // branches give the same 400 with the exception message.
            return BadRequest(e.Message);
        }
        catch (Exception e)
        {
            return BadRequest(e.Message);
        }

        return BadRequest();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("removeRejectedApplications/{date}")]
    public async Task<IActionResult> RemoveRejectedApplications(UnixTimestamp date)
    {
        // The route segment binds to UnixTimestamp and is converted to a DateTime. Which rejected
        // applications fall before or after it is decided by RemoveRejectedApplications.
        DateTime selectedTime = date.ToDateTime();
        await _serviceManager.RemoveRejectedApplications(GuidCompanyId, selectedTime);
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpHead("createOvertimeApplicationsFromWorkTimes/{startDateMillis:timestamp}/{endDateMillis:timestamp}")]
    public IActionResult CreateOvertimeApplicationsFromWorkTimes(UnixTimestamp startDateMillis, UnixTimestamp endDateMillis, CancellationToken cancellationToken)
    {
        // Hangfire records the method and the argument values evaluated now, including company,
        // user and both dates, and runs the call later on a worker. ToDateOnly drops the time of
        // day, so the range is passed as whole days.
        BackgroundJob.Enqueue(() => _workTimeRepository.CreateOvertimeApplicationForDates(GuidCompanyId,
            UserId,
            startDateMillis.ToDateOnly(), 
            endDateMillis.ToDateOnly(),
            cancellationToken));
        // Returns 200 as soon as the job is enqueued, before any overtime application exists. This
        // is a HEAD route, so the response carries no body.
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpHead("createOvertimeCollectFromApplications/{startDateMillis:timestamp}/{endDateMillis:timestamp}")]
    public IActionResult CreateOvertimeCollectFromApplications(UnixTimestamp startDateMillis, UnixTimestamp endDateMillis, CancellationToken cancellationToken)
    {
        // Same enqueue pattern as above, but this method takes the dates first and then company
        // and user. Argument order matters if either call is changed.
        BackgroundJob.Enqueue(() => _serviceManager.RecalculateOvertimeCollectFromUserApplications(
            startDateMillis.ToDateOnly(), 
            endDateMillis.ToDateOnly(),
            GuidCompanyId,  
            UserId,  
            cancellationToken));
        return Ok();
    }
    
    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("removeImportedWorkTimes/{date}")]
    public async Task<IActionResult> RemoveImportedWorkTimes(UnixTimestamp date)
    {
        // Same conversion and company scoping as removeRejectedApplications, applied to imported
        // work times.
        DateTime selectedTime = date.ToDateTime();
        await _serviceManager.RemoveImportedWorkTimes(GuidCompanyId, selectedTime);
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("importHrValues")]
    public async Task<IActionResult> ImportHrValues()
    {
        // Runs the import inline for the whole company with ReloadType.All, so the request
        // stays open until it finishes.
        await _importRepository.ImportHrValues(CompanyId, UserId, ReloadType.All, false, null, true);
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("scheduleDefinition")]
    public async Task<IActionResult> ImportScheduleDefinitions()
    {
        // This endpoint and the schedule endpoint below call the same ImportDefinitions and differ
        // only in the flag: true here, false there.
        await _calendarRepository.ImportDefinitions(GuidCompanyId, true);
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("schedule")]
    public async Task<IActionResult> ImportSchedules()
    {
        await _calendarRepository.ImportDefinitions(GuidCompanyId, false);
        return Ok();
    }

    [HttpGet("ping")]
    public IActionResult Ping()
    {
        // No policy attribute is set here, so this action falls under the controller's default
        // authorization. The fixed text only shows that the service answers.
        return Ok("Beep Boop Boob");
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("import-applications")]
    public async Task<IActionResult> ImportApplications()
    {
        // Loads the full company entity, because ImportApplications takes the entity rather than
        // its id. FirstAsync throws if the company is missing.
        var company = await _context.Companies.FirstAsync(c => c.Id == GuidCompanyId);
        await _applicationRepository.ImportApplications(company);

        // Both caches are reloaded only after the import has finished, so they pick up the newly
        // imported rows. Loading them first would keep the old data.
        await _applicationRepository.ApplicationCache.Load(_context, false);
        await _userApplicationRepository.UserApplicationCache.Load(_context, false);

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("recalculate-workTime-validation-applications/{startDate}")]
    public async Task<IActionResult> RecalculateWorkTimeValidationApplications(UnixTimestamp startDate)
    {
        // Only the start date is passed, and no company id. The scope of the recalculation is set
        // inside CreateWorkTimeValidationApplications.
        await _workTimeRepository.CreateWorkTimeValidationApplications(startDate.ToDateTime());
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("recalculate-rounds/{startDate}/{endDate}")]
    public async Task<IActionResult> RecalculateRoundsWorkTime(UnixTimestamp startDate, UnixTimestamp endDate)
    {
        var companyId = GuidCompanyId;
        var startDay = startDate.ToDateTime();
        var endDay = endDate.ToDateTime();

        // Both bounds are inclusive on Day. For example, start 1 March and end 31 March select
        // every row of this company whose Day lies in that closed range. All matching rows are
        // loaded into memory and handed to the command.
        var workTimes = await _context.WorkTimes
            .Where(x => x.CompanyId == companyId && x.Day >= startDay && x.Day <= endDay)
            .ToListAsync();
        
        var command = new RecalculateRoundsWorkTimeCommand
        {
            CompanyId = GuidCompanyId,
            UserId = UserId,
            WorkTimes = workTimes
        };

        await Mediator.Send(command);

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("import-overtime/{startDate}/{removeFlag}")]
    public async Task<IActionResult> ImportOvertimes(UnixTimestamp startDate, int removeFlag)
    {
        // Only removeFlag equal to 1 becomes true; 0, 2 or any other value means false. The
        // boolean from SeedAsync picks 200 or 400.
        return await _overtimeManager.SeedAsync(GuidCompanyId, startDate.ToDateTime(),
            removeFlag == 1)
            ? Ok()
            : BadRequest();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("logout-all")]
    public async Task<IActionResult> LogoutAll()
    {
        // The policy is checked first and IsAdmin second. A caller who passes the policy but is
        // not an admin gets Forbid.
        if (!IsAdmin())
            return Forbid();

        await _hubService.LogoutAll();
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministrationUser)]
    [HttpGet("logout/{userId}")]
    public async Task<IActionResult> Logout(string userId)
    {
        // The user id comes from the route and goes to the hub service as given. This action does
        // no company check of its own.
        await _hubService.Logout(userId);
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("reset-elements-visibility")]
    public async Task<IActionResult> ResetElementsVisibility()
    {
        // The matching components are loaded as tracked entities. Changing MxKdType in the loop
        // makes the single SaveChangesAsync write one update per component.
        var components = await _context.HrComponents.Where(c => c.MxKdType == MxKdTypElementu.Text)
            .ToListAsync();

        foreach (var component in components)
        {
            component.MxKdType = MxKdTypElementu.Wybor;
        }

        await _context.SaveChangesAsync();
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpHead("clear-groups")]
    public async Task<IActionResult> ClearGroups(CancellationToken cancellationToken)
    {
        try
        {
            // The null-forgiving Value throws when CompanyId is null. The catch below rewraps
            // that, like every other failure here, as a SepException that carries only the
            // message.
            var companyId = _currentUserService.CompanyId!.Value;
            var companyIdString = companyId.ToString();
            
            // ExecuteUpdateAsync runs an UPDATE in the database without loading rows. Clearing
            // GroupId on user applications and overtime summaries first means no row of this
            // company still points at a group when the groups are deleted.
            await _context.UserApplications
                .Where(x => x.CompanyId == companyId)
                .ExecuteUpdateAsync(x => { x.SetProperty(p => p.GroupId, (int?)null); }, cancellationToken);

            await _context.OvertimeSummaries
                .Where(x => x.CompanyId == companyId)
                .ExecuteUpdateAsync(x =>
                {
                    x.SetProperty(p => p.GroupId, (int?)null);
                }, cancellationToken);

            // No transaction is opened here. If a later step fails, the updates and this delete
            // that already ran stay applied.
            await _context.Groups
                .Where(x => x.CompanyId == companyId)
                .ExecuteDeleteAsync(cancellationToken);

            // The group manager, the user cache and the clients are refreshed only after the
            // database changes. That order makes each refresh read the state without groups.
            await _groupManager.Load();

            // Users are read untracked and replace the cached user list, so cached users no longer
            // carry the deleted groups.
            var users = await _userRepository.GetAllAsync(token: cancellationToken, asNoTracking: true);
            _cache.SetUsers(users);

            await _hubService.ReloadAllData(companyIdString);

            return Ok();
        }
        catch (Exception e)
        {
            throw new SepException(e.Message);
        }
    }
    
    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpHead("clear-periodPatterns")]
    public async Task<IActionResult> DeletePeriodPatterns()
    {
        try
        {
            var companyId = _currentUserService.GetCompanyIdOrThrow();
            var companyIdString = companyId.ToString();

            // The company's two default pattern references are set to null first, so the company
            // row no longer refers to patterns that the statements below delete.
            await _context.Companies.Where(c => c.Id == companyId).ExecuteUpdateAsync(x =>
            {
                x.SetProperty(p => p.DefaultPeriodPatterId, (int?)null)
                 .SetProperty(p => p.DefaultPeriodWithoutWorkPatterId, (int?)null);
            });
            
            // Deletes run child to parent: day time definitions through their days, period-user
            // links, period-day links, then periods, then days. The {0} placeholder is passed as a
            // database parameter holding the company id string.
            await _context.Database.ExecuteSqlRawAsync("DELETE pdtd \nFROM [PatternDayTimeDefinition] AS pdtd\nINNER JOIN [PatternDays] AS pd on pd.Id = pdtd.DayId\nWHERE pd.CompanyId = {0}", companyIdString);
            await _context.Database.ExecuteSqlRawAsync("DELETE ppau FROM [PatternPeriodApplicationUser] AS ppau INNER JOIN [PatternPeriods] AS pp on pp.Id = ppau.PatternPeriodId WHERE pp.CompanyId = {0}", companyIdString);
            await _context.Database.ExecuteSqlRawAsync("DELETE pppd FROM [PatternPeriodPatternDay] AS pppd INNER JOIN [PatternPeriods] AS pp on pp.Id = pppd.PatternPeriodId WHERE pp.CompanyId = {0}", companyIdString);
            await _context.Database.ExecuteSqlRawAsync("DELETE FROM [PatternPeriods] WHERE CompanyId = {0}", companyIdString);
            await _context.Database.ExecuteSqlRawAsync("DELETE FROM [PatternDays] WHERE CompanyId = {0}", companyIdString);
            
            return Ok();
        }
        catch (Exception e)
        {
            throw new SepException(e.Message);
        }
    }
    
    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpHead("clear-periodPatterns/only-synchronized")]
    public async Task<IActionResult> DeletePeriodPatternsSynchronized()
    {
        try
        {
            var companyIdString = _currentUserService.GetCompanyIdOrThrow().ToString();
            // Removes only period-user links of this company's periods for users who have a
            // UserForeignIds row and belong to this company through ApplicationUserCompany. Both
            // {0} placeholders take the same company id, and the periods themselves are kept.
            await _context.Database.ExecuteSqlRawAsync("DELETE ppau\nFROM [PatternPeriodApplicationUser] AS ppau\nINNER JOIN [PatternPeriods] AS pp ON pp.Id = ppau.PatternPeriodId\nWHERE pp.CompanyId = {0}\n  AND ppau.UserId IN (\n      SELECT UFI.ApplicationUserId\n      FROM UserForeignIds UFI\n      INNER JOIN dbo.ApplicationUserCompany AUC\n          ON UFI.ApplicationUserId = AUC.ApplicationUserId\n      WHERE AUC.CompanyId = {0}\n  )", companyIdString);
            
            return Ok();
        }
        catch (Exception e)
        {
            throw new SepException(e.Message);
        }
    }

    [Authorize(Policy = AuthRoles.CanAdministrationCalendar)]
    [HttpDelete("remove-users-patterns-duplicates")]
    public async Task<IActionResult> RemovePatternPeriodApplicationUserDuplicates()
    {
        try
        {
            // All links of the company are loaded into memory and grouped by user, period, start
            // date and end date. Any group with more than one row is treated as a set of
            // duplicates.
            var duplicatesGroup = (await _context.PatternPeriodApplicationUser
                    .Where(x => x.PatternPeriod.CompanyId == GuidCompanyId)
                    .ToListAsync())
                .GroupBy(x => new { x.UserId, x.PatternPeriodId, x.StartDate, x.EndDate })
                .Where(x => x.Count() > 1)
                .Select(x => x.OrderByDescending(p => p.Priority));

            var removedDuplicates = 0;

            foreach (var userPatterns in duplicatesGroup)
            {
                // Within each group the rows are sorted newest CreatedDate first, and Skip(1)
                // keeps that first row. For example, three identical links give one kept and two
                // removed, so the counter rises by 2.
                foreach (var userPattern in userPatterns.OrderByDescending(x => x.CreatedDate).Skip(1))
                {
                    removedDuplicates++;
                    _context.Remove(userPattern);
                }
            }

            // One SaveChangesAsync deletes every row marked above. The count is returned as
            // removedDuplicates in a JSON object.
            await _context.SaveChangesAsync();

            return Ok(new { removedDuplicates });        
        }
        catch (Exception e)
        {
            throw new SepException(e.Message);
        }
    }
    

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("tasks")]
    public IActionResult GetTasks()
    {
        // Returns the task info that the injected background queue reports.
        return Ok(Queue.GetTasksInfo());
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("clearScheduleDate")]
    public async Task<IActionResult> CleanLastSynchronizationScheduleDate()
    {
        var companyId = GuidCompanyId;
        var company = await _context.Companies.FirstOrDefaultAsync(c => c.Id == companyId);
        // A missing company is not an error: the action returns 200 without changing anything.
        if (company == null) return Ok();
        company.LastSynchronizationScheduleDate = null;
        await _context.SaveChangesAsync();

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpPost("calendarDay")]
    public async Task CalculateCalendarDays([FromBody] CalculateCalendarDaysResource resource)
    {
        // Both ends are widened to whole months. Start 15 March and end 10 May become 1 March and
        // the last day of May.
        DateTime startDate = resource.StartDate.ToDateTime().GetFirstDayOfMonth();

        DateTime endDate = resource.EndDate.ToDateTime().GetLastDayOfMonth();

        // After widening, this throws only when the end month lies before the start month. Start
        // 20 March and end 10 March both widen to March and pass.
        if (endDate < startDate)
            throw new ArgumentException();

        // The action returns a plain Task, so the response is an empty 200 once the seeding job
        // has been enqueued.
        await _jobManager.EnqueueSeedSchedules(startDate, endDate, GuidCompanyId, false);
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpGet("clearImportDate")]
    public async Task<IActionResult> CleanImportDate()
    {
        await _companyRepository.ClearHrComponentsSynchronizationDate(GuidCompanyId);

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManagerServiceBar)]
    [HttpPost("clearPayrollValues")]
    public void ClearPayrollValues(ImportPayrollArgs args)
    {
        // The job manager enqueues the payroll clearing with the bound args and the current
        // company. The void action returns an empty 200 at once.
        _jobManager.EnqueueClearPayrollValues(args, GuidCompanyId);
    }

    [Authorize(Policy = AuthRoles.CanAdministration)]
    [HttpGet("calculate-patterns-hash")]
    public IActionResult CalculatePatternsHash()
    {
       // The company id is read into a local before Enqueue, so the job stores its value. The
       // default argument is the CancellationToken, and the 202 signals that the work continues
       // after the response.
       var companyId = _currentUserService.GetCompanyIdOrThrow();

        BackgroundJob.Enqueue(() => _patternPeriodService.CalculatePatternPeriodsHashesAsync(companyId, default));

        return Accepted();
    }
    
    [AllowAnonymous]
    [HttpGet("wakeup")]
    public ActionResult Wakeup()
    {
        // AllowAnonymous lets this answer without a signed-in user. It returns fixed text and
        // touches no service.
        return Ok("Wake up, Neo... The Matrix has you");
    }
}
