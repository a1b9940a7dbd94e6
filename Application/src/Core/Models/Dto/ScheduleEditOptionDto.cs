/*
 * Holds schedule edit settings: a day tolerance, a flag about the current month, and a list of
 * role ids.
 */
namespace Application.Core.Models.Dto;

public class ScheduleEditOptionDto
{
    public int ScheduleEditDayTolerance { get; set; }

    public bool ScheduleEditNotEarlierThanTheCurrentMonth { get; set; }

    public List<int> ScheduleEditRoles { get; set; }

    /// <summary>
    /// The role list starts empty rather than null.
    /// </summary>
    public ScheduleEditOptionDto()
    {
        ScheduleEditRoles = [];
    }
}
