/*
 * Deletes a virtual HR component, the components grouped under it and every row that refers to
 * either. It runs raw SQL through Dapper on the context's connection inside one transaction. Each
 * child found in HrAttributeToElement is removed first, then the grouping rows, then the virtual
 * component itself. Only after the commit is its cache entry removed and a company cache refresh
 * queued.
 */
using Application.Abstractions;
using Application.Core.Solid.Cache;
using Application.Core.Solid.HrComponent;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;
using Dapper;
using Application.Core.Repositories.Job;

namespace Application.CaApplication.HrComponent.Commands;

public sealed class RemoveHrComponentVirtualCommandHandler : ICommandHandler<RemoveHrComponentVirtualCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICacheService<HrComponentModel, HrComponentCacheModel> _hrComponentCacheService;
    private readonly ICurrentUserService _currentUserService;
    private readonly IJobManager _jobManager;

    public RemoveHrComponentVirtualCommandHandler(
        IAppDbContext context,
        ICacheService<HrComponentModel, HrComponentCacheModel> hrComponentCacheService,
        ICurrentUserService currentUserService,
        IJobManager jobManager)
    {
        _context = context;
        _hrComponentCacheService = hrComponentCacheService;
        _currentUserService = currentUserService;
        _jobManager = jobManager;
    }

    public async Task<Result> Handle(RemoveHrComponentVirtualCommand request, CancellationToken cancellationToken)
    {
        // The company is read before any SQL runs, so a caller without one fails before the
        // transaction starts; the id is needed later for the refresh job.
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        // The connection comes from the EF context, so Dapper uses the same database but bypasses
        // the change tracker.
        var dbConnection = _context.Database.GetDbConnection();
        await dbConnection.OpenAsync(cancellationToken);
        // Every statement below passes this transaction. If an exception occurs before the commit,
        // disposing the uncommitted transaction at the end of the method rolls it back.
        await using var transaction = await dbConnection.BeginTransactionAsync(cancellationToken);

        // The child ids are read before the grouping rows are deleted, because those rows are the
        // only link to the children.
        var childIds = (await dbConnection.QueryAsync<int>(
            @"SELECT AttributeId FROM HrAttributeToElement WHERE GroupedElementId = @HrComponentId",
            new { HrComponentId = request.VirtualComponentId }, transaction)).ToList();

        foreach (var childId in childIds)
        {
            // For each child, rows are removed from the outermost dependents inward: user values,
            // role links, user assignments and finally the component. Each row therefore goes
            // before the rows it points at.
            await dbConnection.ExecuteAsync(
                @"DELETE FROM HrComponentUserValue
WHERE HrComponentUserId IN (SELECT Id FROM HrComponentUser WHERE HrComponentModelId = @HrComponentId);",
                new { HrComponentId = childId }, transaction);
            await dbConnection.ExecuteAsync(
                @"DELETE FROM ApplicationRoleHrComponentModel WHERE HrComponentModelId = @HrComponentId;",
                new { HrComponentId = childId }, transaction);
            await dbConnection.ExecuteAsync(
                @"DELETE FROM HrComponentUser WHERE HrComponentModelId = @HrComponentId;",
                new { HrComponentId = childId }, transaction);
            await dbConnection.ExecuteAsync(
                @"DELETE FROM HrComponents WHERE Id = @HrComponentId;",
                new { HrComponentId = childId }, transaction);
        }

        // The virtual component follows the same order as its children, after its grouping rows. A
        // group with children 7 and 9 removes those two first, then its link rows, then itself.
        await dbConnection.ExecuteAsync(
            @"DELETE FROM HrAttributeToElement WHERE GroupedElementId = @HrComponentId;",
            new { HrComponentId = request.VirtualComponentId }, transaction);
        await dbConnection.ExecuteAsync(
            @"DELETE FROM HrComponentUserValue
WHERE HrComponentUserId IN (SELECT Id FROM HrComponentUser WHERE HrComponentModelId = @HrComponentId);",
            new { HrComponentId = request.VirtualComponentId }, transaction);
        await dbConnection.ExecuteAsync(
            @"DELETE FROM ApplicationRoleHrComponentModel WHERE HrComponentModelId = @HrComponentId;",
            new { HrComponentId = request.VirtualComponentId }, transaction);
        await dbConnection.ExecuteAsync(
            @"DELETE FROM HrComponentUser WHERE HrComponentModelId = @HrComponentId;",
            new { HrComponentId = request.VirtualComponentId }, transaction);
        await dbConnection.ExecuteAsync(
            @"DELETE FROM HrComponents WHERE Id = @HrComponentId;",
            new { HrComponentId = request.VirtualComponentId }, transaction);

        // The commit comes before any cache work, so the cache is only changed once the deletions
        // are saved.
        await transaction.CommitAsync(cancellationToken);
        await dbConnection.CloseAsync();
        // Only the virtual component's own id is removed here; the children are not removed from
        // the cache one by one in this handler.
        await _hrComponentCacheService.RemoveFromCache(request.VirtualComponentId, true);
        // The refresh is queued rather than run, so the handler returns without waiting for it.
        _jobManager.EnqueueHrComponentCacheRefresh(companyId);

        return Result.Success();
    }
}
