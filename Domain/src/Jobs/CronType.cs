/*
 * Cron schedules: Minutely 0, Hourly 1, Daily 2.
 */
namespace Domain.Jobs;

public enum CronType
{
    Minutely,
    Hourly,
    Daily
}
