/*
 * Builds a path-like name for a department from a tree of department units.
 */
using Domain.Common;
using Domain.Helpers;
using Domain.StringBuilderPools;

namespace Application.Core.Models;

public class DepartmentAffiliation
{
    private readonly Node<DepartmentUnit> _departmentHierarchy;

    public DepartmentAffiliation(Node<DepartmentUnit> departmentHierarchy)
    {
        _departmentHierarchy = departmentHierarchy;
    }

    public string GetStructureName(string separator = "/")
    {
        using var pool = StringBuilderPool.Acquire();
        var structureName = pool.Builder;

        // Each node the tree's Traverse visits appends separator then name, so the result starts
        // with the separator; if it visits "A" then "B", the result is "/A/B". The depth argument
        // is not used.
        _departmentHierarchy.Traverse((node, depth) => structureName.Append(separator).Append(node.Value.Name));

        // The string is taken here, before the pooled builder is disposed when the method leaves
        // the using scope.
        return structureName.ToString();
    }
}
