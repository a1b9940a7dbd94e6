/*
 * Manages the caller's company's background jobs and reports payroll queue progress. Every action
 * that takes a job id first loads the row and compares its company with the caller's, answering
 * 404 on a mismatch. Creation always stamps the caller's company on the job. Payroll progress
 * comes from an in-memory cache first and falls back to the stored queue record when the cache
 * does not hold the id.
 */
namespace Presentation.Controllers;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core.Authorization;
using Application.Core.Jobs;
using Application.Core.Jobs.Payroll;
using Application.Core.Repositories.Job;
using Domain;
using Domain.Jobs;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

[Authorize]
[Route("api/[controller]")]
public class JobController : CoreController
{
    private readonly IJobManager _jobManager;
    private readonly IPayrollJobQueueCache _payrollJobQueueCache;
    private readonly IAppDbContext _context;

    public JobController(IJobManager jobManager, IPayrollJobQueueCache payrollJobQueueCache, IAppDbContext context)
    {
        _jobManager = jobManager;
        _payrollJobQueueCache = payrollJobQueueCache;
        _context = context;
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManager)]
    [HttpGet("run/{id}")]
    public async Task<IActionResult> RunTask(int id)
    {
        // FindAsync looks the job up by key across all companies, so the company check below keeps
        // one company from running another's job; both cases answer like a missing job.
        var job = await _context.Jobs.FindAsync(id);

        if (job == null || job.CompanyId != GuidCompanyId)
        {
            return NotFound();
        }

        _jobManager.RunOnce(job);

        return Ok();
    }


    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManager)]
    [HttpGet("default-settings")]
    public async Task<IActionResult> GenerateDefaultSettings()
    {
        // All jobs are loaded and filtered in memory by company, and each default is created only
        // when the company has no job of that source, so repeated calls add nothing.
        var jobs = await _context.Jobs.ToListAsync();
        if (!jobs.Any(j => j.Source == JobSource.CacheUpdate && j.CompanyId == GuidCompanyId))
        {
            // Each default goes through CreateJob, which sets the caller's company, stores the job
            // and runs it at once; its result is ignored here.
            await CreateJob(new Job
            {
                Period = CronType.Minutely,
                Repeat = 1,
                StartDay = 1,
                EndDay = 31,
                Source = JobSource.CacheUpdate
            });
        }

        if (!jobs.Any(j => j.Source == JobSource.HolidayGenerator && j.CompanyId == GuidCompanyId))
        {
            await CreateJob(new Job
            {
                Period = CronType.Minutely,
                Repeat = 1,
                StartDay = 1,
                EndDay = 31,
                Source = JobSource.HolidayGenerator
            });
        }

        if (!jobs.Any(j => j.Source == JobSource.LimitsGenerator && j.CompanyId == GuidCompanyId))
        {
            await CreateJob(new Job
            {
                Period = CronType.Minutely,
                Repeat = 1,
                StartDay = 1,
                EndDay = 31,
                Source = JobSource.LimitsGenerator
            });
        }

        if (!jobs.Any(j => j.Source == JobSource.NotificationSender && j.CompanyId == GuidCompanyId))
        {
            await CreateJob(new Job
            {
                Period = CronType.Minutely,
                Repeat = 1,
                StartDay = 1,
                EndDay = 31,
                Source = JobSource.NotificationSender
            });
        }


        if (!jobs.Any(j => j.Source == JobSource.Ready && j.CompanyId == GuidCompanyId))
        {
            // Unlike the four minutely defaults, the Ready job runs hourly; all five use Repeat 1
            // over days 1 to 31.
            await CreateJob(new Job
            {
                Period = CronType.Hourly,
                Repeat = 1,
                StartDay = 1,
                EndDay = 31,
                Source = JobSource.Ready
            });
        }

        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanSalary)]
    [HttpGet("queue/payroll")]
    public IActionResult GetPayrollQueue()
    {
        var queues = _payrollJobQueueCache.GetAllPayrollQueues(GuidCompanyId);

        // Queue ids are Guids, sent to the client as strings.
        return Ok(queues.Select(c => c.ToString()).ToList());
    }

    [Authorize(Policy = AuthRoles.CanSalary)]
    [HttpGet("queue/payroll/{id}")]
    public async Task<IActionResult> GetQueuedJobInfo(string id)
    {
        // Only blank ids are refused here; the id is then read as a Guid for both the cache lookup
        // and the database lookup.
        if (string.IsNullOrWhiteSpace(id))
        {
            return BadRequest();
        }

        // 'queue hazır'  olupmu ?
        if (_payrollJobQueueCache.Contains(new System.Guid(id)))
        {
            // While the cache holds the id, progress is read from the cache and the database is
            // not queried.
            return Ok(_payrollJobQueueCache.GetProgress(new System.Guid(id)));
        }

        // 'queue hazır'  değilpm ? ok, veri tabanına bak
        var jobId = new System.Guid(id);
        // Without a cache entry, the stored queue row for that job decides the answer.
        var job = await _context.JobQueues.FirstOrDefaultAsync(c => c.JobId == jobId);

        // 'queue yoksa' veya 'queue hatalıysa' hata oluştu diye bildirim yolla
        if (job is not { Successfully: true })
        {
            return BadRequest("Queue not found or was unsuccessfully");
        }

        // A queue row marked successful yields the fixed value 101 rather than a progress figure
        // from the cache.
        return Ok(101);
    }


    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManager)]
    [HttpGet]
    public async Task<IActionResult> GetJobs()
    {
        var jobs = await _jobManager.GetJobs(GuidCompanyId);
        return Ok(jobs);
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManager)]
    [HttpDelete("{id}")]
    public async Task<IActionResult> DeleteJob(int id)
    {
        var job = await _context.Jobs.FindAsync(id);

        if (job == null || job.CompanyId != GuidCompanyId)
        {
            return NotFound();
        }

        // Ownership is checked before deletion, because DeleteJob receives only the id.
        await _jobManager.DeleteJob(id);
        return Ok();
    }

    [Authorize(Policy = AuthRoles.CanAdminPanelTaskManager)]
    [HttpPost]
    public async Task<IActionResult> CreateJob([FromBody] JobModel model)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        // The company comes from the caller, never from the model, so a job cannot be filed under
        // another company.
        var job = new Job
        {
            CompanyId = GuidCompanyId,
            Source = model.Source,
            Period = model.Period,
            Repeat = model.Repeat,
            StartDay = model.StartDay,
            EndDay = model.EndDay,
            Hour = model.Hour,
            Minute = model.Minute,
            FilePath = model.FilePath
        };

        // The job is stored before it is passed to Run.
        await _jobManager.CreateJob(job);

        _jobManager.Run(job);

        return Ok();
    }
}
