/*
 * One default value belonging to a rule, pairing an element id with an optional string value.
 */
using Domain.Abstractions;

namespace Domain;

public class ApplicationHrItemDefaultValue : BaseAuditableEntity
{
    public int RuleId { get; set; }
    public ApplicationHrItemDefaultValueRule Rule { get; set; }

    public int ElementId { get; set; }
    public string? Value { get; set; }
}
