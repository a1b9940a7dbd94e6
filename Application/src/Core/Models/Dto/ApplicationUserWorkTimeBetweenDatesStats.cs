namespace Application.Core.Models.Dto;

/// <summary>
/// A user's worked and scheduled time summed over the days from Start to End.
/// </summary>
public record ApplicationUserWorkTimeBetweenDatesStats
{
    public DateOnly Start { get; set; }
    public DateOnly End { get; set; }
    public TimeSpan TotalWorkedTime { get; set; }
    public TimeSpan TotalScheduledTime { get; set; }
}
