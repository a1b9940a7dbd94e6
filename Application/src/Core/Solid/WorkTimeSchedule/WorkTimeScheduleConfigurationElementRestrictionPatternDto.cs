/*
 * Holds a named pattern with an Id and lists of projects and work types, all settable; the
 * constructor starts both lists empty until they are reassigned.
 */
using System.Collections.Generic;

namespace Application.Core.Solid.WorkTimeSchedule;

public record WorkTimeScheduleConfigurationElementRestrictionPatternDto
{
    public int Id { get; set; }

    public string Name { get; set; }

    public IEnumerable<WorkTypeDto> Projects { get; set; }

    public IEnumerable<WorkTypeDto> WorkTypes { get; set; }

    public WorkTimeScheduleConfigurationElementRestrictionPatternDto()
    {
        Projects = new List<WorkTypeDto>();
        WorkTypes = new List<WorkTypeDto>();
    }
}
