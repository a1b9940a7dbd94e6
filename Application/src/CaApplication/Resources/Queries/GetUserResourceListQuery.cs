/*
 * Lists the current company's resource assignments grouped by owner, with each owner's assigned
 * resources, sorted by owner name. The query record has no parameters, and the handler builds one
 * database query from it. That query is optionally narrowed to the logged-in user's own
 * assignments.
 */
using Application.Abstractions;
using Application.CaApplication.Resources.DTO;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Resources.Queries;

/// <summary>
/// The query carries no data, so one shared instance is exposed through Instance, and the private
/// constructor prevents callers from creating others.
/// </summary>
public sealed record GetUserResourceListQuery : IQuery<List<UserResourceListViewModel>>
{
    private GetUserResourceListQuery()
    {
    }

    private static readonly GetUserResourceListQuery DefaultInstance = new GetUserResourceListQuery();

    public static readonly GetUserResourceListQuery Instance = DefaultInstance;
}

public sealed class GetUserResourceListQueryHandler : IQueryHandler<GetUserResourceListQuery, List<UserResourceListViewModel>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetUserResourceListQueryHandler(
        IAppDbContext context,
        ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<Result<List<UserResourceListViewModel>>> Handle(GetUserResourceListQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        var loggedUserId = _currentUserService.UserId;

        // No tracking is needed for a read-only list, and the query stays composable so the
        // optional owner filter becomes part of the same SQL.
        var allUserResoruceAssigned = _context.UserResources
            .AsNoTracking();

        if (_currentUserService.ShowOnlyMyResource())
        {
            // With this filter the result holds at most one owner group, the logged-in user's.
            allUserResoruceAssigned = allUserResoruceAssigned.Where(x => x.OwnerId == loggedUserId);
        }

        // Company scoping goes through the resource's company, not the owner's; grouping,
        // projection and ordering all run in the database when ToListAsync executes.
        var groupedByUser = await allUserResoruceAssigned
            .Where(x => x.Resource.CompanyId == companyId)
            .GroupBy(x => x.Owner)
            .Select(x => new UserResourceListViewModel
            {
                OwnerId = x.Key.Id,
                OwnerName = x.Key.DisplayName,
                Resources = x.Select(u => new UserResourceListItemViewModel(
                    u.Id,
                    u.ResourceId,
                    u.Resource.Type.Name,
                    u.Resource.Type.Group.Name,
                    u.Resource.Details,
                    u.Resource.UniquePhysicalId,
                    u.Quantity,
                    u.TransferDate,
                    u.ReturnDate,
                    u.Transferor.DisplayName,
                    u.TransferorId,
                    u.Resource.Irreclaimable)),
            })
            .OrderBy(x => x.OwnerName)
            .ToListAsync(cancellationToken);

        // An empty list is still returned as a success.
        return Result.Success(groupedByUser);
    }
}
