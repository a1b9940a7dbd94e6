/*
 * Builds the resource-type listing for the current user's company, optionally filtered by a text
 * search on a type's name or its group's name. Each type comes with its additional fields and lock
 * flag, and the result also carries the names of all the company's resource groups.
 */
using Application.Abstractions;
using Application.CaWebAPI.Resources;
using Domain.Common;
using Domain.Dto;
using Domain.TempAbstractions.Messaging;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Resources.Queries;

public sealed class GetResourceTypesQueryHandler : IQueryHandler<GetResourceTypesQuery, ResourceTypeGroupsResponse>
{
    private readonly ICurrentUserService _currentUserService;
    private readonly IAppDbContext _context;

    public GetResourceTypesQueryHandler(ICurrentUserService currentUserService, IAppDbContext context)
    {
        _currentUserService = currentUserService;
        _context = context;
    }

    public async Task<Result<ResourceTypeGroupsResponse>> Handle(GetResourceTypesQuery request, CancellationToken cancellationToken)
    {
        // The company id is resolved once and reused by both queries, so types and groups come
        // from the same company.
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        var query = _context.ResourceTypes
            .Where(x => x.CompanyId == companyId);
        
        // A null or empty Name skips filtering. Otherwise "Pump" becomes the pattern "%Pump%",
        // which matches a type named "Pump A" or a type in the group "Pumps".
        if (!string.IsNullOrEmpty(request.Name))
        {
            query = query.Where(x => EF.Functions.Like(x.Name, String.Format("%{0}%", request.Name)) || EF.Functions.Like(x.Group.Name, String.Format("%{0}%", request.Name)));
        }
        
        var data = await query
            .Select(x => new ResourceTypeResponse(
                x.Id, x.Name,
                x.AdditionalResourceFields.Select(a => new AdditionalResourceDto(a.Id, a.Name)).ToList(),
                x.Locked, x.Group.Name))
            .ToListAsync(cancellationToken);
        // The Name filter does not apply here, so every group in the company is returned even when
        // no type matches.
        var groups = await _context.ResourceGroups
            .Where(x => x.CompanyId == companyId)
            .Select(x => x.Name)
            .ToListAsync(cancellationToken);

        return Result.Success(new ResourceTypeGroupsResponse(groups, data));
    }
}
