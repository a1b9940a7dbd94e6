namespace Application.Core.Models.Dto;

/// <summary>
/// What the user may edit in schedules: past days (within the company's limits) and the forward
/// edit rules that share a role with the user. Created empty, nothing may be edited.
/// </summary>
public class ScheduleDayValidationResponse
{
    public ScheduleDayValidationResponse()
    {
    }

    public ScheduleDayValidationResponse(bool notEarlierThanTheCurrentMonth, int dayTolerance, List<ScheduleForwardEditOptionDto> forwardEditOptions)
    {
        CanEditPastDays = true;
        NotEarlierThanTheCurrentMonth = notEarlierThanTheCurrentMonth;
        DayTolerance = dayTolerance;
        ForwardEditOptions = forwardEditOptions;
    }

    public bool CanEditPastDays { get; }
    public bool NotEarlierThanTheCurrentMonth { get; }
    public int DayTolerance { get; }
    public List<ScheduleForwardEditOptionDto> ForwardEditOptions { get; } = new();
}
