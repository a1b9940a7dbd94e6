/*
 * Immutable record of flags and HR component ids describing one attribute of an HR item, collected
 * in ApplicationHrItemDuplicate.Attributes.
 */
namespace Application.Applications.Duplication;

public record ApplicationHrItemAttributeDuplicate
{
    public bool Hidden { get; init; }
    public bool SetDefaultValue { get; init; }
    public bool SettlementModule { get; init; }
    public bool Required { get; init; }
    public bool NewLine { get; init; }
    public int HrComponentId { get; init; }
    /// <summary>
    /// Nullable, so an attribute may have no parent component.
    /// </summary>
    public int? HrComponentParentId { get; init; }
    public bool BlockAddingElements { get; init; }
    public bool EnablesDependentElements { get; init; }
}
