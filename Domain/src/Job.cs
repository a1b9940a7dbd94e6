/*
 * Stores a scheduled job's settings for one company and turns its period, repeat step and day
 * range into cron expressions kept in Crons. GenerateCrons writes a single line when the range
 * covers days 1 to 31, and otherwise one line for each day it selects. Static helpers turn the
 * period, time and source into human-readable labels for display.
 */
using Domain.Jobs;

namespace Domain;

public class Job : JobModel
{
    public int Id { get; set; }
    public DateTime CreatedDate { get; set; }
    public Guid CompanyId { get; set; }
    public Company Company { get; set; } = null!;
    public ICollection<JobCron> Crons { get; set; } = null!;

    public Job()
    {
        // CreatedDate uses local time through DateTime.Now, and Crons starts as an empty list so
        // GenerateCrons can append without a null check.
        CreatedDate = DateTime.Now;
        Crons = new List<JobCron>();
    }

    /// <summary>
    /// Chaining to this() sets CreatedDate and the empty Crons before the model's schedule fields
    /// are copied and the job is bound to a company.
    /// </summary>
    public Job(JobModel jobModel, Guid companyId) : this()
    {
        CompanyId = companyId;
        Source = jobModel.Source;
        Period = jobModel.Period;
        Repeat = jobModel.Repeat;
        StartDay = jobModel.StartDay;
        EndDay = jobModel.EndDay;
        Hour = jobModel.Hour;
        Minute = jobModel.Minute;

        // FilePath is copied only for UniKdExport jobs.
        if (jobModel.Source == JobSource.UniKdExport)
            FilePath = jobModel.FilePath;
    }
    
    /// <summary>
    /// The three RunXEveryDay checks treat a range of exactly days 1 to 31 as every day, which lets
    /// GenerateCrons use one step expression instead of one line per day.
    /// </summary>
    private bool RunMinuteEveryDay()
    {
        return Period == CronType.Minutely && StartDay == 1 && EndDay == 31;
    }
    
    private bool RunHourEveryDay()
    {
        return Period == CronType.Hourly && StartDay == 1 && EndDay == 31;
    }

    private bool RunDayEveryDay()
    {
        return Period == CronType.Daily && StartDay == 1 && EndDay == 31;
    }
    
    private bool Hourly()
    {
        return Period == CronType.Hourly;
    }
    
    private bool Daily()
    {
        return Period == CronType.Daily;
    }
    
    private bool Minutely()
    {
        return Period == CronType.Minutely;
    }

    public void GenerateCrons()
    {
        if (RunMinuteEveryDay())
        {
            Crons.Add(new JobCron($"*/{Repeat} * * * *"));
        }
        else if (RunHourEveryDay())
        {
            Crons.Add(new JobCron($"0 */{Repeat} * * *"));
        }
        else if (RunDayEveryDay())
        {
            Crons.Add(new JobCron($"{Minute} {Hour} */{Repeat} * *"));
        }
        else
        {
            // Only the factor that matches Period takes Repeat and the others stay 1, so an hourly
            // job steps through its days one at a time.
            var h = Hourly() ? Repeat : 1;
            var m = Minutely() ? Repeat : 1;
            var d = Daily() ? Repeat : 1;

            // Example: a Daily job on days 5 to 12 with Repeat 3 at 8:30 adds "30 8 5 * *", "30 8
            // 8 * *" and "30 8 11 * *".
            for (var i = StartDay; i <= EndDay; i += d)
            {
                // Daily lines run at Hour and Minute, hourly lines at minute 0 of every h hours,
                // and minutely lines every m minutes, on day i.
                var minuteField = Daily() ? $"{Minute}" : Hourly() ? "0" : $"*/{m}";
                var hourField = Daily() ? $"{Hour}" : $"*/{h}";
                Crons.Add(new JobCron($"{minuteField} {hourField} {i} * *"));
            }
        }
    }

    /// <summary>
    /// A daily job gives a zero-padded time, so hour 8 and minute 5 give "08:05". Other periods
    /// have no fixed time and return null.
    /// </summary>
    public static string? TimeStringify(int hour, int minute, CronType cronType)
    {
        return cronType switch
        {
            CronType.Daily => $"{hour:00}:{minute:00}",
            _ => null
        };
    }

    /// <summary>
    /// An unknown period throws instead of returning a label.
    /// </summary>
    public static string PeriodStringify(CronType cronType) => cronType switch
    {
        CronType.Daily => "Dzień",
        CronType.Hourly => "Godziny",
        CronType.Minutely => "Minuty",
        _ => throw new ArgumentOutOfRangeException(nameof(cronType), cronType, null)
    };

    /// <summary>
    /// A source without its own label falls back to the enum member name.
    /// </summary>
    public static string SourceStringify(JobSource source) => source switch
    {
        JobSource.ExportApplication => "Eksport wniosków",
        JobSource.FullSynchronization => "Synchronizacja pełna",
        JobSource.ExportHrData => "Eksport danych kadrowych",
        JobSource.ExportDinners => "Eksport obiadów",
        JobSource.ImportPayroll => "Import płac",
        JobSource.Mailing => "Wysyłka maili",
        JobSource.ExportSchedules => "Eksport harmonogramów",
        JobSource.ExportSettlementHrItems => "Eksport składników wynagrodzeń",
        JobSource.ExportWorkTimeSchedule => "Eksport rozpisanych godzin RCP",
        JobSource.OpenedWorkTimesEmailReminder => "Przypomnienie mailowe o niezakończonych zdarzeniach RCP",
        JobSource.ExportWorkTimeNightHours => "Eksport godzin nocnych",
        JobSource.CalculateOvertimeHours => "Automatyczny odbior nadgodzin",
        JobSource.ImportWorkTime => "Import RCP",
        JobSource.NoEntranceEmailReminder => "Powiadomienia mailowe o braku wejścia RCP",
        JobSource.NotificationSender => "Wysyłka powiadomień",
        JobSource.GenerateDefaultWorkTimes => "Generowanie obecności RCP na podstawie harmonogramów",
        JobSource.SendHrComponentNotifications => "Powiadomienia mailowe o dacie ważności danych kadrowych",
        JobSource.RecalculateOvertimes => "Rekalkulacja nadgodzin",
        JobSource.UniKdExport => "UniKd Eksport",
        _ => source.ToString()
    };
}
