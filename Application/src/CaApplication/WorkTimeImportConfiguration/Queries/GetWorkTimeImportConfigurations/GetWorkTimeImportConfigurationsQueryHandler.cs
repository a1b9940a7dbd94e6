/*
 * Lists the work-time import configurations that belong to the current user's company, returning
 * only each configuration's id and description. The handler reads the company from the
 * current-user service, refuses to run without one, and projects the matching rows straight from
 * the database context.
 */
using System.Data;
using Application.Abstractions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimeImportConfiguration.Queries.GetWorkTimeImportConfigurations;

public class GetWorkTimeImportConfigurationsQueryHandler : IRequestHandler<GetWorkTimeImportConfigurationsQuery, ICollection<WorkTimeImportConfigurationShortBrief>>
{
    private readonly ICurrentUserService _currentUserService;
    private readonly IAppDbContext _context;


    public GetWorkTimeImportConfigurationsQueryHandler(ICurrentUserService currentUserService, IAppDbContext context)
    {
        _currentUserService = currentUserService;
        _context = context;
    }

    public async Task<ICollection<WorkTimeImportConfigurationShortBrief>> Handle(GetWorkTimeImportConfigurationsQuery request, CancellationToken cancellationToken)
    {
        // Without a company the request fails with NoNullAllowedException rather than returning an
        // empty list.
        var companyIdValue = _currentUserService.CompanyId;
        if (!companyIdValue.HasValue)
        {
            throw new NoNullAllowedException("CompanyId cannot be null or empty");
        }

        var companyId = companyIdValue.GetValueOrDefault();

        // Because the projection is inside the query, only Id and Description are read, and a
        // company with no configurations yields an empty list.
        return await _context.WorkTimeImportConfigurations
            .Where(x => x.CompanyId == companyId)
            .Select(x => new WorkTimeImportConfigurationShortBrief
            {
                Id = x.Id,
                Description = x.Description
            })
            .ToListAsync(cancellationToken);
    }
}

public class WorkTimeImportConfigurationShortBrief
{
    public int Id { get; set; }
    public string? Description { get; set; }
}
