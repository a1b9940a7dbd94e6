/*
 * Stores the value of one dictionary parameter for a default-value rule.
 */
using Domain.Abstractions;

namespace Domain;

public class ApplicationHrItemDefaultValueRuleAdditionalParameterValue : BaseAuditableEntity
{
    public int RuleId { get; set; }
    public ApplicationHrItemDefaultValueRule Rule { get; set; }

    /// <summary>
    /// The explicit 0 matches the int default.
    /// </summary>
    public int DictionaryElementId { get; set; } = 0;
    public int? DictionaryElementParentId { get; set; }

    public int DictionaryValueId { get; set; } = 0;
    public string? Value { get; set; }
}
