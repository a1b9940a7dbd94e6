/*
 * Carries the fields for creating a schedule pattern. The constructor starts both lists empty, so
 * they can be enumerated unless an initializer replaces them.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Application.Controllers.Resources;

namespace Application.Core.Solid.WorkTimeSchedule;

public record CreateWorkTimeSchedulePatternDto
{
    /// <summary>
    /// Data-annotation validation rejects a null, empty or whitespace-only name.
    /// </summary>
    [Required]
    public string Name { get; init; }

    public IEnumerable<WorkTypeDto> Projects { get; init; }

    public IEnumerable<WorkTypeDto> WorkTypes { get; init; }

    public CreateWorkTimeSchedulePatternDto()
    {
        Projects = new List<WorkTypeDto>();
        WorkTypes = new List<WorkTypeDto>();
    }
}
