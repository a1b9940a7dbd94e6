/*
 * Defines a cron expression attached to a job and a plain model holding scheduling inputs.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain.Jobs;

public class JobCron(string cron)
{
    public int Id { get; set; }
    public int JobId { get; set; }
    public Job Job { get; set; }

    /// <summary>
    /// Every new instance gets a fresh random Guid, which a later assignment overwrites.
    /// </summary>
    public Guid TaskId { get; set; } = Guid.NewGuid();
    /// <summary>
    /// Taken from the primary constructor parameter.
    /// </summary>
    public string Cron { get; set; } = cron;
}

public class JobModel
{
    public JobSource Source { get; set; }
    public CronType Period { get; set; }

    public int Repeat { get; set; }

    public int StartDay { get; set; }
    public int EndDay { get; set; }
    public int Hour { get; set; }
    public int Minute { get; set; }

    /// <summary>
    /// Validation attribute caps the path at 2048 characters.
    /// </summary>
    [MaxLength(2048)]
    public string? FilePath { get; set; }
}
