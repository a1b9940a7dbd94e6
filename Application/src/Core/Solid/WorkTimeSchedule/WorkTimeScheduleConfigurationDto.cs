/*
 * Wraps a list of configuration elements and starts it empty, so Elements is non-null unless an
 * initializer replaces it.
 */
using System.Collections.Generic;

namespace Application.Core.Solid.WorkTimeSchedule;

public record WorkTimeScheduleConfigurationDto
{
    public List<WorkTimeScheduleConfigurationElementDto> Elements { get; init; }
    public WorkTimeScheduleConfigurationDto()
    {
        Elements = new List<WorkTimeScheduleConfigurationElementDto>();
    }
}
