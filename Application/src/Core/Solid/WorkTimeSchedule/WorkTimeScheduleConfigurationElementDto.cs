/*
 * Describes one element of a schedule configuration: its identity, an optional parent link, its
 * value type, a default-value reference, and the dictionary values and roles attached to it.
 */
using System.Collections.Generic;
using Application.Controllers.Resources;
using Domain.Hr;

namespace Application.Core.Solid.WorkTimeSchedule;

public record WorkTimeScheduleConfigurationElementDto
{
    public int Id { get; init; }
    public int? ElementId { get; init; } 

    public int? ParentId { get; init; }

    /// <summary>
    /// TimeValidate, ValueType and DefaultValueParentId have setters, so they can change after
    /// construction while the other scalar fields cannot.
    /// </summary>
    public bool TimeValidate { get; set; }

    public string ElementName { get; init; }

    public ComponentValueType ValueType { get; set; }  

    public int? DefaultValueElementId { get; init; } 

    public int? DefaultValueParentId { get; set; }

    public bool Optional { get; init; }

    /// <summary>
    /// Both collections start empty, so items can be added at once.
    /// </summary>
    public ICollection<HrComponentDictionaryValueResource> DictionaryValues { get; set; } = new List<HrComponentDictionaryValueResource>();

    public ICollection<HrComponentModelRoleResource> Roles { get; set; } = new List<HrComponentModelRoleResource>();
}
