/*
 * Request body holding work-time ids and schedule create models; both lists start empty.
 */
using Application.Core.Solid.WorkTimeSchedule;

namespace Application.Controllers.Resources;

public class WorkTimeScheduleRangeUpdateResource
{
    public List<int> WorkTimeIds { get; set; } = new();
    public List<WorkTimeScheduleCreateModel> Items { get; set; } = new();
}
