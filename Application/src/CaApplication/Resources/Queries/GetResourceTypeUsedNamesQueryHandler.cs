/*
 * Looks up the distinct Details values already used by resources of one resource type in the
 * current user's company, and returns them as a successful result.
 */
using Application.Abstractions;
using Application.CaWebAPI.Resources;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Resources.Queries;

public sealed class GetResourceTypeUsedNamesQueryHandler : IQueryHandler<GetResourceTypeUsedNamesQuery, string[]>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetResourceTypeUsedNamesQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<Result<string[]>> Handle(GetResourceTypeUsedNamesQuery request,
        CancellationToken cancellationToken)
    {
        // This is a read-only query that matches the company and the requested type, then removes
        // duplicate Details before loading; a type with no resources gives an empty array, not a
        // failure.
        var data = await _context.Resources
            .AsNoTracking()
            .Where(x => x.CompanyId == _currentUserService.GetCompanyIdOrThrow()
                        && x.TypeId == request.ResourceTypeId)
            .Select(x => x.Details)
            .Distinct()
            .ToArrayAsync(cancellationToken);

        return Result.Success(data);
    }
}
