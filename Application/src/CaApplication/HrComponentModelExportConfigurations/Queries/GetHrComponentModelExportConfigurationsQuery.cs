/*
 * Lists which HR components of the current user's company are exported to the public API, grouped
 * as top-level components with their child ids. Handle loads only the enabled configuration rows
 * in one query and builds the grouping in memory.
 */
using Application.Abstractions;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponentModelExportConfigurations.Queries;

public sealed record GetHrComponentModelExportConfigurationsQuery
    : IQuery<List<HrComponentModelExportConfigurationBrief>>;

public sealed class GetHrComponentModelExportConfigurationsQueryHandler
    : IQueryHandler<GetHrComponentModelExportConfigurationsQuery, List<HrComponentModelExportConfigurationBrief>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetHrComponentModelExportConfigurationsQueryHandler(IAppDbContext context,
        ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<Result<List<HrComponentModelExportConfigurationBrief>>> Handle(
        GetHrComponentModelExportConfigurationsQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.CompanyId;
        // Without a company the query returns a BadRequest failure instead of an empty list.
        if (companyId == null)
        {
            return Result.Failure("Company not found.", System.Net.HttpStatusCode.BadRequest);
        }

        // Fetch all export configurations for components belonging to the current company
        var allConfigurations = await _context.HrComponentModelExportConfigurations
            .Where(c => c.HrComponentModel.CompanyId == companyId.Value)
            .Where(c => c.AllowExportPublicApi)
            .AsNoTracking()
            .ToListAsync(cancellationToken);

        // Group by parent (top-level entries are those without ParentId)
        var topLevelEntries = allConfigurations
            .Where(c => c.ParentId == null)
            .Select(c => new HrComponentModelExportConfigurationBrief
            {
                HrComponentModelId = c.HrComponentModelId,
                ChildrenIds = allConfigurations
                    .Where(child => child.ParentId == c.HrComponentModelId)
                    .Select(child => child.HrComponentModelId)
                    .ToList()
            })
            .ToList();

        // Only enabled rows were loaded, so a disabled child is left out of its parent's list, and
        // children of a disabled or absent parent appear nowhere. Rows 5 (top-level, true), 7
        // (parent 5, true) and 8 (parent 5, false) yield one entry, 5 with children [7].
        return Result.Success(topLevelEntries);
    }
}
