/*
 * Response telling the client whether the schedule may be edited.
 */
namespace Application.Controllers.Resources;

public class ScheduleEditOptionsResponse
{
    public bool CanEditSchedule { get; set; }
}
