/*
 * Carries the schedule edit settings sent to the client: a current-month flag, a day tolerance and
 * the forward-edit options, all set together by the full constructor or left at their defaults.
 */
using Application.Core.Models.Dto;

namespace Application.Controllers.Resources;

/// <summary>
/// How the current user may edit schedules. An empty response gives no edit rights.
/// </summary>
public class ScheduleDayValidationResponse
{
    public ScheduleDayValidationResponse()
    {
    }

    public ScheduleDayValidationResponse(bool scheduleEditNotEarlierThanTheCurrentMonth, int scheduleEditDayTolerance, List<ScheduleForwardEditOptionDto> forwardEditOptions)
    {
        ScheduleEditNotEarlierThanTheCurrentMonth = scheduleEditNotEarlierThanTheCurrentMonth;
        ScheduleEditDayTolerance = scheduleEditDayTolerance;
        ForwardEditOptions = forwardEditOptions;
    }

    public bool ScheduleEditNotEarlierThanTheCurrentMonth { get; set; }

    public int ScheduleEditDayTolerance { get; set; }

    /// <summary>
    /// Starts empty, so the parameterless constructor leaves it non-null; the full constructor
    /// replaces it with the list passed in.
    /// </summary>
    public List<ScheduleForwardEditOptionDto> ForwardEditOptions { get; set; } = [];
}
