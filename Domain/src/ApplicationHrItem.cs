/*
 * Configures one HR component item on an application. Its description and displayed name are
 * limited to 1024 characters and marked for automatic translation. Boolean flags control defaults,
 * requirement, date handling and visibility. The item can point to an optional attachment
 * definition, and its Attributes list holds per-attribute settings for the component's child
 * elements.
 */
using Domain.Abstractions;
using lanreRex.Translate.Attributes;
using System.ComponentModel.DataAnnotations;

namespace Domain;

public class ApplicationHrItem : BaseEntity
{
    /// <summary>
    /// Capped at 1024 characters, the same limit as DisplayedName.
    /// </summary>
    [MaxLength(1024)]
    [AutoTranslate]
    public string Description { get; set; }

    [MaxLength(1024)]
    [AutoTranslate]
    public string? DisplayedName { get; set; }

    public bool AutoInitWhenEmpty { get; set; }
    public bool SetDefaultValue { get; set; }
    public bool SettlementModule { get; set; }
    public bool Required { get; set; }
    public bool UseApplicationDates { get; set; }
    public bool HideDatesOnApplication { get; set; }
    public int? AttachmentDefinitionId { get; set; }

    public bool BlockAddingElements { get; set; }
    public AttachmentDefinition? AttachmentDefinition { get; set; }
    public Application? Application { get; set; }
    public int? ApplicationId { get; set; }
    public int HrComponentId { get; set; }
    public string? DisplayedStartDateName { get; set; }
    public string? DisplayedEndDateName { get; set; }
    /// <summary>
    /// Defaults to true, unlike the other flags, which start false.
    /// </summary>
    public bool AllowCopyAttachment { get; set; } = true;
    public bool Hidden { get; set; }

    /// <summary>
    /// Starts as an empty list, so a new item has no attributes but the property is never null.
    /// </summary>
    public IList<ApplicationHrItemAttribute> Attributes { get; set; } = new List<ApplicationHrItemAttribute>();
}
