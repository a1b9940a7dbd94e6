/*
 * Returns every user of the caller's company from the cache, with no database access, as an id, a
 * display name and a disabled flag evaluated for that company.
 */
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Application.CaApplication.Resources.DTO;
using Application.Abstractions;
using Application.Core.Container;

namespace Application.CaApplication.Resources.Queries;
public sealed record GetResourceAllUsersQuery : IQuery<IEnumerable<UserIdNameArchival>>;

public sealed class GetResourceAllUsersQueryHandler : IQueryHandler<GetResourceAllUsersQuery, IEnumerable<UserIdNameArchival>>
{
    private readonly ICache _cache;
    private readonly ICurrentUserService _currentUserService;

    public GetResourceAllUsersQueryHandler(ICache cache, ICurrentUserService currentUserService)
    {
        _cache = cache;
        _currentUserService = currentUserService;
    }

    public Task<Result<IEnumerable<UserIdNameArchival>>> Handle(GetResourceAllUsersQuery request, CancellationToken cancellationToken)
    {
        Guid companyId = _currentUserService.GetCompanyIdOrThrow();
        // Select is deferred, so the mapping and each Disabled check run only when the caller
        // enumerates the response, and again on every enumeration.
        var response = _cache.GetUsersByCompany(companyId, false).Select(x => new UserIdNameArchival(x.Id, x.DisplayName, x.Disabled(companyId)));
        return Task.FromResult(Result.Success(response));
    }
}
