namespace Application.Core.Models.Dto;

/// <summary>
/// A user's worked and scheduled time on one day.
/// </summary>
public class ApplicationUserWorkTimeDateStats
{
    public DateOnly Date { get; set; }
    public TimeSpan TotalWorkedTime { get; set; }
    public TimeSpan TotalScheduledTime { get; set; }
}
