/*
 * Data shapes for reading a default-value rule: the element and optional department it targets,
 * plus two lists of parameter entries, each carrying an id, a string value and an element
 * reference with an optional parent.
 */
namespace Application.CaApplication.ApplicationHrItemDefaultValueRules.Queries.GetApplicationHrItemDefaultValueRules;

public class ApplicationHrItemDefaultValueRuleBrief
{
    public int ElementId { get; set; }

    public int? DepartmentId { get; set; }

    public ICollection<ApplicationHrItemDefaultValueRuleParameterBrief> Values { get; set; } = new List<ApplicationHrItemDefaultValueRuleParameterBrief>();

    public ICollection<ApplicationHrItemDefaultValueRuleParameterBrief> Parameters { get; set; } = new List<ApplicationHrItemDefaultValueRuleParameterBrief>();
}

public class ApplicationHrItemDefaultValueRuleParameterBrief
{
    public int Id { get; set; }

    public string Value { get; set; }

    public int ElementId { get; set; }

    public int? ElementParentId { get; set; }
}
