using Domain.Common;

namespace Application.CaApplication.Schedules.Queries.GetScheduleCorrectnessOfChange;

/// <summary>
/// One planned schedule entry of a day to validate: times as "HH:mm" text.
/// </summary>
public class ValidateScheduleDto
{
    public UnixTimestamp Date { get; set; }
    public string TimeStart { get; set; }
    public string TimeEnd { get; set; }
    public string WorkTime { get; set; }
}
