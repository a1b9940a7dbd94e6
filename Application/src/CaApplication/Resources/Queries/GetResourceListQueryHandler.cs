/*
 * Lists every resource of the caller's company, sorted by type name and then details, and splits
 * them into three named lists. Only callers allowed to see all resources get an answer; others get
 * a forbidden failure before any query runs. The rows are projected to list items in the database
 * query, then grouped in memory.
 */
using System.Net;
using Application.Abstractions;
using Application.CaApplication.Resources.DTO;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Resources.Queries;

public sealed class GetResourceListQueryHandler(
    IAppDbContext context,
    ICurrentUserService currentUserService)
    : IQueryHandler<GetResourceListQuery, IDictionary<string, List<ResourceListItem>>>
{
    public async Task<Result<IDictionary<string, List<ResourceListItem>>>> Handle(GetResourceListQuery request, CancellationToken cancellationToken)
    {
        var companyId = currentUserService.GetCompanyIdOrThrow();
        if (!currentUserService.ShowAllResources())
            return Result.Failure("You do not have permission to view resources.", HttpStatusCode.Forbidden);

        // Quantity 0 goes to key 0, a positive quantity with transfers goes to key 1, and anything
        // else goes to key 2. For example, quantity 3 with no transfers goes to key 2,
        // "unallocated".
        var grouped = (await context.Resources
                .Where(x => x.CompanyId == companyId)
                .AsNoTracking()
                .OrderBy(x => x.Type.Name)
                .ThenBy(x => x.Details)
                .ProjectToResourceListItem()
                .ToListAsync(cancellationToken))
            .ToLookup(x => x.Quantity switch
            {
                0 => 0,
                > 0 when x.Transferred => 1,
                _ => 2
            });
        // Indexing a lookup with a key it lacks gives an empty sequence, so all three lists are
        // always present, even when empty.
        return Result.Success<IDictionary<string, List<ResourceListItem>>>(new Dictionary<string, List<ResourceListItem>>
            {
                { "allocated", grouped[0].ToList() },
                { "partiallyAllocated", grouped[1].ToList() },
                { "unallocated", grouped[2].ToList() }
            }
        );
    }
}
