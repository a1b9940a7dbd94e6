/*
 * Immutable record of an HR item's display texts, flags and component, attachment and application
 * ids, holding its attributes as a list of ApplicationHrItemAttributeDuplicate records.
 */
using System.Collections.Generic;

namespace Application.Applications.Duplication;

public record ApplicationHrItemDuplicate
{
    public string Description { get; init; }
    public string DisplayedName { get; init; }
    public bool AutoInitWhenEmpty { get; init; }
    public bool SetDefaultValue { get; init; }
    public bool SettlementModule { get; init; }
    public bool Required { get; init; }
    public bool UseApplicationDates { get; init; }
    public bool HideDatesOnApplication { get; init; }
    public bool BlockAddingElements { get; init; }
    public bool AllowCopyAttachment { get; init; }
    public int? AttachmentDefinitionId { get; init; }
    public int? ApplicationId { get; init; }
    public int HrComponentId { get; init; }
    public string DisplayedStartDateName { get; init; }
    public string DisplayedEndDateName { get; init; }
    public bool Hidden { get; init; }
    /// <summary>
    /// Record equality compares this list by reference, not by its contents.
    /// </summary>
    public IList<ApplicationHrItemAttributeDuplicate> Attributes { get; init; }

    /// <summary>
    /// Starts Attributes as an empty list, so it is non-null unless an object initializer sets it
    /// otherwise.
    /// </summary>
    public ApplicationHrItemDuplicate()
    {
        Attributes = new List<ApplicationHrItemAttributeDuplicate>();
    }
}
