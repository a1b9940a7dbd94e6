namespace Application.CaApplication.Schedules.Queries.GetScheduleCorrectnessOfChange;

/// <summary>
/// A day (Id, in Unix milliseconds) whose planned schedule fails validation, with the message.
/// </summary>
public class ValidateSchedulesResult
{
    public long Id { get; set; }
    public string Error { get; set; }
}
