/*
 * Default-value rule for one element that can optionally be scoped to an application and a
 * department. It holds parameter values and default values, and both collections start empty, so
 * they are never null on a new instance.
 */
using Domain.Abstractions;

namespace Domain;

public class ApplicationHrItemDefaultValueRule : BaseAuditableEntity
{
    public int? ApplicationId { get; set; }
    public Application? Application { get; set; }
 
    public int? DepartmentId { get; set; }

    public int ElementId { get; set; }
    public ICollection<ApplicationHrItemDefaultValueRuleAdditionalParameterValue> ParameterValues { get; set; } =
        new List<ApplicationHrItemDefaultValueRuleAdditionalParameterValue>();
    public ICollection<ApplicationHrItemDefaultValue> DefaultValues { get; set; } = new List<ApplicationHrItemDefaultValue>();
}
