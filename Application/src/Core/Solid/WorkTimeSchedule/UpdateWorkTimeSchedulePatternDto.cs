/*
 * Adds the Id of the pattern being updated to the create fields.
 */
namespace Application.Core.Solid.WorkTimeSchedule;

public record UpdateWorkTimeSchedulePatternDto : CreateWorkTimeSchedulePatternDto
{
    public int Id { get; set; }
}
