/*
 * Arranges the bonus workflow employees under the company's group hierarchy. It first builds the
 * same flat list as the ungrouped query and buckets each employee by the department id of the
 * cached user. An employee whose user is not found, who has no department, or whose department is
 * absent from the hierarchy goes into a separate no-department node. The tree is then built
 * recursively from the hierarchy roots, with every node reading its employees from the shared
 * byDepartment dictionary.
 */
using Application.Core;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployees;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using MediatR;

namespace Application.CaApplication.ApplicationUsers.Queries.GetBonusWorkflowEmployeesGroupedByDepartment;

public sealed class GetBonusWorkflowEmployeesGroupedByDepartmentQueryHandler
    : IQueryHandler<GetBonusWorkflowEmployeesGroupedByDepartmentQuery, BonusEmployeesByDepartmentResource>
{
    /// <summary>
    /// A negative id keeps the synthetic bucket node apart from the real group ids gathered from
    /// the hierarchy.
    /// </summary>
    private const int NoDepartmentId = -1;
    private const string NoDepartmentName = "Brak działu";

    private readonly ICache cache;
    private readonly ICacheManager cacheManager;
    private readonly ICacheService<Domain.Application, ApplicationBase> applicationCache;
    private readonly IUserRepository userRepository;
    private readonly IGroupRepository groupRepository;
    private readonly ISender mediator;

    public GetBonusWorkflowEmployeesGroupedByDepartmentQueryHandler(
        ICache cache,
        ICacheManager cacheManager,
        ICacheService<Domain.Application, ApplicationBase> applicationCache,
        IUserRepository userRepository,
        IGroupRepository groupRepository,
        ISender mediator)
    {
        this.cache = cache;
        this.cacheManager = cacheManager;
        this.applicationCache = applicationCache;
        this.userRepository = userRepository;
        this.groupRepository = groupRepository;
        this.mediator = mediator;
    }

    public async Task<Result<BonusEmployeesByDepartmentResource>> Handle(
        GetBonusWorkflowEmployeesGroupedByDepartmentQuery request,
        CancellationToken cancellationToken)
    {
        var employees = await BonusWorkflowEmployeeBuilder.BuildAsync(
            request.ManagerId,
            request.ApplicationId,
            request.StartDate!.Value,
            request.CompanyId,
            cache,
            cacheManager,
            applicationCache,
            userRepository,
            mediator,
            cancellationToken);

        var byDepartment = new Dictionary<int, List<BonusWorkflowEmployeeResource>>();
        var noDept = new List<BonusWorkflowEmployeeResource>();
        foreach (var employee in employees)
        {
            // This is null both when the user is missing from the cache and when the user has no
            // department in this company, and both cases land in noDept.
            var deptId = cache.FindUser(employee.Id)?.GetDepartmentId(request.CompanyId);
            if (deptId is not null)
            {
                if (!byDepartment.TryGetValue(deptId.Value, out var list))
                {
                    list = new List<BonusWorkflowEmployeeResource>();
                    byDepartment[deptId.Value] = list;
                }

                list.Add(employee);
            }
            else
            {
                noDept.Add(employee);
            }
        }

        // The bucketing above has to finish first, because the hierarchy is needed only to decide
        // which department ids are real and to shape the tree.
        var hierarchy = await groupRepository.GetGroupsHierarchyAsync(request.CompanyId, cancellationToken);

        var knownDepartmentIds = new HashSet<int>();
        CollectGroupIds(hierarchy, knownDepartmentIds);

        // Employees in unknown departments are copied to noDept but stay in byDepartment. This
        // causes no duplication, because BuildNode looks up only ids that appear in the hierarchy.
        foreach (var (deptId, employeesInDept) in byDepartment)
        {
            if (!knownDepartmentIds.Contains(deptId))
            {
                noDept.AddRange(employeesInDept);
            }
        }

        // Roots that BuildNode prunes come back as null and are filtered out, so the tree can be
        // empty.
        var tree = hierarchy
            .Select(node => BuildNode(node, byDepartment, request.Prune))
            .Where(node => node is not null)
            .Cast<BonusDepartmentNode>()
            .ToList();

        // When every employee has a known department, NoDepartment is null rather than an empty
        // node.
        BonusDepartmentNode? noDepartment = noDept.Count > 0
            ? new BonusDepartmentNode
            {
                Id = NoDepartmentId,
                Name = NoDepartmentName,
                Employees = noDept,
            }
            : null;

        return Result.Success(new BonusEmployeesByDepartmentResource
        {
            Tree = tree,
            NoDepartment = noDepartment,
        });
    }

    /// <summary>
    /// Walks the whole hierarchy depth-first, so ids from nested groups count as known, not just
    /// the roots.
    /// </summary>
    private static void CollectGroupIds(IEnumerable<Node<Group>> nodes, HashSet<int> acc)
    {
        foreach (var node in nodes)
        {
            acc.Add(node.Value.Id);
            CollectGroupIds(node.Children, acc);
        }
    }

    /// <summary>
    /// Children are built before the node itself, which is what makes pruning cascade upward. For
    /// example, with Prune set, an empty leaf returns null, and a parent with no employees whose
    /// only child was pruned then also returns null. Without Prune, every group appears, even with
    /// no employees.
    /// </summary>
    private static BonusDepartmentNode? BuildNode(
        Node<Group> node,
        IReadOnlyDictionary<int, List<BonusWorkflowEmployeeResource>> byDepartment,
        bool prune)
    {
        var children = node.Children
            .Select(child => BuildNode(child, byDepartment, prune))
            .Where(child => child is not null)
            .Cast<BonusDepartmentNode>()
            .ToList();

        // The node shares the list instance stored in byDepartment. A group with no bucket gets a
        // new empty list, so Employees is never null.
        var employees = byDepartment.GetValueOrDefault(node.Value.Id) ?? new List<BonusWorkflowEmployeeResource>();
        if (prune && employees.Count == 0 && children.Count == 0)
        {
            return null;
        }

        return new BonusDepartmentNode
        {
            Id = node.Value.Id,
            Name = node.Value.Name,
            Employees = employees,
            Children = children,
        };
    }
}
