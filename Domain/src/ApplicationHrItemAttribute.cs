/*
 * Holds per-attribute flags for one HR component, such as hidden, required, new-line layout and
 * dependency switching, plus an optional parent component id.
 */
namespace Domain;

public class ApplicationHrItemAttribute : Domain.Abstractions.BaseEntity
{
    public bool Hidden { get; set; }
    public bool SetDefaultValue { get; set; }
    public bool SettlementModule { get; set; }
    public bool Required { get; set; }
    public bool NewLine { get; set; }
    public int HrComponentId { get; set; }
    public int? HrComponentParentId { get; set; }

    public bool BlockAddingElements { get; set; }
    public bool EnablesDependentElements { get; set; }
}
