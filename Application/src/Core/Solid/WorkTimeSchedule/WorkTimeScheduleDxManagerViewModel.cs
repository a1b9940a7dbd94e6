/*
 * View model pairing a schedule id, fixed at initialisation, with a collection of sub-values that
 * starts empty and can be replaced.
 */
using System.Collections.Generic;

namespace Application.Core.Solid.WorkTimeSchedule;

public class WorkTimeScheduleDxManagerViewModel
{
    public int Id { get; init; }

    public ICollection<WorkTimeScheduleDxManagerSubValueViewModel> Values { get; set; } = new List<WorkTimeScheduleDxManagerSubValueViewModel>();
}
