/*
 * Reads and changes Group records through the injected application database context. Single
 * lookups also load the group's company, its users, their application users and those users'
 * foreign ids. The hierarchy query builds a tree of one company's groups. Removal first clears the
 * group link on user applications, overtime summaries, HR items and dinners, then marks the group
 * deleted. Add and remove only stage changes in the context, and no method here saves them.
 */
using Application;
using Application.Core;
using Domain;
using Domain.Common;
using Domain.Dinners;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Infrastructure.Repositories
{
    internal sealed class GroupRepository : IGroupRepository
    {
        private readonly Application.Abstractions.IAppDbContext nortedor;

        public GroupRepository(Application.Abstractions.IAppDbContext context)
        {
            this.nortedor = context;
        }

        public async Task<Group> FindByIdAsync(int id)
        {
            // Split query loads each included collection in its own SQL query instead of one
            // joined result; yields null when no group has the id.
            return await nortedor.Groups
                .Include(c => c.Company)
                .Include(c => c.Users).ThenInclude(c => c.ApplicationUser).ThenInclude(c => c.ForeignIds)
                .AsSplitQuery()
                .FirstOrDefaultAsync(c => c.Id == id);
        }

        /// <summary>
        /// True when at least one group names this id as its parent, that is, the group has child
        /// groups.
        /// </summary>
        public async Task<bool> AnyParentAsync(int id)
        {
            return await nortedor.Groups
                .AnyAsync(c => c.ParentGroupId == id);
        }

        public async Task<List<Node<Group>>> GetGroupsHierarchyAsync(Guid companyId, CancellationToken cancellationToken = default)
        {
            // Filtering runs in the database, untracked; the tree is then built in memory from the
            // full list, with null given as the root parent key.
            var groups = (await nortedor.Groups
                                   .AsNoTracking()
                                   .Where(x => x.CompanyId == companyId)
                                   .ToListAsync(cancellationToken))
                                   .Hierarchize(null, g => g.Id, g => g.ParentGroupId)
                                   .ToList();

            return groups;
        }

        public async Task AddAsync(Group group)
        {
            await nortedor.AddAsync(group);
        }

        public async Task Remove(Group group)
        {
            // Each dependent row is loaded tracked and has its GroupId set to null, so the row
            // survives the group's deletion once the context is saved.
            var userApplications = await nortedor.UserApplications.Where(c => c.GroupId == group.Id).ToListAsync(default);
            foreach (var userApp in userApplications)
            {
                userApp.GroupId = null;
            }

            var userSummaries = await nortedor.OvertimeSummaries.Where(c => c.GroupId == group.Id).ToListAsync(default);
            foreach (var summary in userSummaries)
            {
                summary.GroupId = null;
            }

            var userAppsHr = await nortedor.UserApplicationHrItems.Where(c => c.GroupId == group.Id).ToListAsync(default);
            foreach (var userApp in userAppsHr)
            {
                userApp.GroupId = null;
            }

            var dinners = await nortedor.Dinners.Where(c => c.GroupId == group.Id).ToListAsync(default);
            foreach (var dinner in dinners)
            {
                dinner.GroupId = null;
            }

            // Only marks the group for deletion in the context; nothing is written until a save.
            nortedor.Remove(group);
        }
    }
}
