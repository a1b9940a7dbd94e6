/*
 * Stored copy of an HR item definition attached to a user application, mappable from
 * ApplicationHrItemDto. It holds the display names, value type, formatting flags and requirement
 * flags. The attachment definition's id, name and description are kept as plain values. Default
 * values are stored as snapshots, and nested child items of the same type let one snapshot form a
 * tree.
 */
using Domain.Abstractions;
using Domain.Enums;
using Domain.Hr;
using Domain.ToRemove;
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class ApplicationHrItemSnapshot : BaseEntity, IMapFrom<ApplicationHrItemDto>
{
    public int? UserApplicationId { get; set; }
    public UserApplication UserApplication { get; set; }

    public bool Multivalue { get; set; }
    public string Name { get; set; }
    public string? Mode { get; set; }
    public string? DisplayedName { get; set; }
    public string? PrintName { get; set; }
    public string? DecimalPipe { get; set; }
    public ComponentValueType ValueType { get; set; }
    public UserApplicationHrValueCommandType CommandType { get; set; }

    public bool Currency { get; set; }
    public bool Procent { get; set; }
    public bool PresentHoursAndMinutes { get; set; }

    public bool Required { get; set; }
    public bool AutoInitWhenEmpty { get; set; }
    public bool UseApplicationDates { get; set; }
    public bool HideDatesOnApplication { get; set; }

    public int ElementId { get; set; }
    public int? ParentId { get; set; }
    public int? HrComponentDictionaryId { get; set; }
    public bool SetDefaultValue { get; set; }

    public string? Description { get; set; }
    public int? AttachmentDefinitionId { get; set; }
    /// <summary>
    /// Name and description are stored as text next to the id, so reading them needs no
    /// AttachmentDefinition navigation.
    /// </summary>
    public string? AttachmentDefinitionName { get; set; }
    public string? AttachmentDefinitionDescription { get; set; }
    public int RatingRange { get; set; }
    public string? RatingDescriptions { get; set; }

    /// <summary>
    /// Starts empty, so an item without defaults has an empty collection rather than null.
    /// </summary>
    public ICollection<ApplicationHrItemDefaultValueSnapshot> DefaultValueSnapshots { get; set; } =
        new List<ApplicationHrItemDefaultValueSnapshot>();

    public string? DisplayedStartDateName { get; set; }
    public string? DisplayedEndDateName { get; set; }
    public bool EnablesDependentElements { get; set; }


    /// <summary>
    /// Child snapshots of the same type. Starting empty means a leaf item has an empty list, not
    /// null.
    /// </summary>
    public ICollection<ApplicationHrItemSnapshot> HrItems { get; set; } =
        new List<ApplicationHrItemSnapshot>();
}
