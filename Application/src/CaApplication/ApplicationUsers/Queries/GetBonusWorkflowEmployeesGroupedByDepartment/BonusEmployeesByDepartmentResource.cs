/*
 * Result shape for bonus workflow employees grouped by department: a tree of department nodes,
 * each holding its employees and child nodes, plus an optional node outside the tree.
 */
using Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployees;

namespace Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployeesGroupedByDepartment;

public sealed class BonusEmployeesByDepartmentResource
{
    public List<BonusDepartmentNode> Tree { get; init; } = [];
    public BonusDepartmentNode? NoDepartment { get; init; }
}

public sealed class BonusDepartmentNode
{
    public int Id { get; init; }
    public string? Name { get; init; }
    public List<BonusWorkflowEmployeeResource> Employees { get; init; } = [];
    public List<BonusDepartmentNode> Children { get; init; } = [];
}
