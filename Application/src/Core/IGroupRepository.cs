/*
 * Repository contract for groups addressed by int id: add, find, remove, a parent check, and a
 * company's group hierarchy as a list of Node<Group>.
 */
using Domain;
using Domain.Common;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Application.Core
{
    public interface IGroupRepository
    {
        Task AddAsync(Group group);
        Task<Group> FindByIdAsync(int id);
        Task Remove(Group group);
        Task<bool> AnyParentAsync(int id);
        Task<List<Node<Group>>> GetGroupsHierarchyAsync(System.Guid companyId, CancellationToken cancellationToken = default);
    }
}
