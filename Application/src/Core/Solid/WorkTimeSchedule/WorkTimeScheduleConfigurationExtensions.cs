/*
 * Turns restriction patterns into DTOs, gathering the dictionary value ids of projects, work types
 * and work type attributes into WorkTypeDto items.
 */
using Domain.WorkTimes;
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Solid.WorkTimeSchedule;

public static class WorkTimeScheduleConfigurationExtensions
{

   public static IEnumerable<WorkTimeScheduleConfigurationElementRestrictionPatternDto> MapToDto(
      this IEnumerable<WorkTimeScheduleConfigurationElementRestrictionPattern> patterns)
   {
      return patterns.Select(c => new WorkTimeScheduleConfigurationElementRestrictionPatternDto
      {
         Id = c.Id,
         Name = c.Name,
         Projects = c.Projects.Select(p => new WorkTypeDto { Id = p.DictionaryValueId }),
         WorkTypes = c.Projects.Select(p => p.WorkTypes.Select(
            w => new WorkTypeDto { Id = w.DictionaryValueId, Attributes = w.Attributes.Select(a => new WorkTypeDto { Id = a.DictionaryValueId }) })).FirstOrDefault() ?? new List<WorkTypeDto>()
      });
   }
}
