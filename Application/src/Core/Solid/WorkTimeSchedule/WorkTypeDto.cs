/*
 * Record for a work type with an optional id and a tree of nested work types.
 */
using System.Collections.Generic;

namespace Application.Core.Solid.WorkTimeSchedule
{
    public record WorkTypeDto
    {
        public int? Id { get; init; }
        public IEnumerable<WorkTypeDto> Attributes { get; init; }

        public WorkTypeDto()
        {
            // Starts empty, so Attributes is non-null unless an initializer sets it to null.
            Attributes = new List<WorkTypeDto>();
        }
    }
}
