/*
 * Replaces a restriction pattern's project list with new entities built from project and work type
 * DTOs.
 */
using Application.Core.Solid.WorkTimeSchedule;
using Domain.WorkTimes;
using System.Collections.Generic;
using System.Linq;

namespace Application.DomainExtensions;

public static class WorkTimeScheduleConfigurationElementRestrictionPatternExtensions
{
    public static void SetProjects(this WorkTimeScheduleConfigurationElementRestrictionPattern pattern, IEnumerable<WorkTypeDto> projectIds, IEnumerable<WorkTypeDto> workTypes)
    {
        // Every project receives its own copies of all work types and their attributes, so 2
        // projects and 3 work types yield 6 work type entities; only ids are copied.
        pattern.Projects = projectIds.Select(project => new WorkTimeScheduleConfigurationElementRestrictionProject()
        {
            DictionaryValueId = project.Id,
            WorkTypes = workTypes.Select(w => new WorkTimeScheduleConfigurationElementRestrictionWorkType()
            {
                DictionaryValueId = w.Id,
                Attributes = w.Attributes.Select(a => new WorkTimeScheduleConfigurationElementRestrictionAttribute()
                {
                    DictionaryValueId = a.Id
                }).ToList()
            }).ToList()
        }).ToList();
    }
}
