/*
 * Caches groups with their user memberships, keyed by group Id. GetQueryDomain includes Users
 * because MapToCacheModel turns each membership into an entry of the cached Users list.
 */
using Application.Abstractions;
using Application.Core.Solid.Cache;
using Application.Core.Repositories.Group;
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

internal sealed class GroupCacheService(ILogger<GroupCacheService> logger)
    : CacheService<Group, GroupCacheModel>(logger)
{
    protected override string GetCacheName() => nameof(GroupCacheService);

    public override IQueryable<Group> GetQueryDomain(IAppDbContext context) =>
        context.Groups
            .Include(c => c.Users)
            .AsQueryable();

    /// <summary>
    /// Group fields, including the parent group id, are copied as they are. For each membership the
    /// manager, worker, deputy and ERP fields are copied by name, and ApplicationUserId is stored
    /// as UserId.
    /// </summary>
    protected override GroupCacheModel MapToCacheModel(Group domain) =>
        new()
        {
            Id = domain.Id,
            Name = domain.Name,
            CompanyId = domain.CompanyId,
            ForeignId = domain.ForeignId,
            ForeignIdGuid = domain.ForeignIdGuid,
            ImportName = domain.ImportName,
            ParentGroupId = domain.ParentGroupId,
            VisibleForAll = domain.VisibleForAll,
            Users = domain.Users.Select(user => new UserGroupCacheModel
            {
                Manager = user.Manager,
                Worker = user.Worker,
                DeputyId = user.DeputyId,
                ManagerErp = user.ManagerErp,
                ManagerId = user.ManagerId,
                WorkerErp = user.WorkerErp,
                ManagerAssignedManually = user.ManagerAssignedManually,
                UserId = user.ApplicationUserId
            }).ToList()
        };

    protected override object GetCacheKey(GroupCacheModel item) => item.Id;
}
