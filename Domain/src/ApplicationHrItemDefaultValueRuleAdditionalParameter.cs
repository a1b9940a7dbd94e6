/*
 * Registers an element, with an optional parent element, as an additional parameter for an
 * application's default-value rules. All setters and both constructors are private, so outside
 * code creates instances only through Create.
 */
using Domain.Abstractions;

namespace Domain;

public class ApplicationHrItemDefaultValueRuleAdditionalParameter : BaseAuditableEntity
{
    public int? ApplicationId { get; private set; }
    public Application? Application { get; private set; }

    public int ElementId { get; private set; }
    public int? ElementParentId { get; private set; }

    private ApplicationHrItemDefaultValueRuleAdditionalParameter() { }

    private ApplicationHrItemDefaultValueRuleAdditionalParameter(int applicationId, int elementId, int? elementParentId)
    {
        ApplicationId = applicationId;
        ElementId = elementId;
        ElementParentId = elementParentId;
    }

    /// <summary>
    /// ApplicationId is always non-null after this call because the parameter is a plain int; only
    /// elementParentId may be null.
    /// </summary>
    public static ApplicationHrItemDefaultValueRuleAdditionalParameter Create(int applicationId, int elementId, int? elementParentId)
    {
        return new ApplicationHrItemDefaultValueRuleAdditionalParameter(applicationId, elementId, elementParentId);
    }
}
