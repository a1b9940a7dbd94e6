/*
 * Lists the current user's company's application roles, leaving out those whose Shortcut is
 * "admin" or "importer", as ApplicationRoleResource items sorted by name. One database query reads
 * each role's fields, whether any user is assigned and its linked identity roles as permissions.
 */
using Application.Abstractions;
using Application.Controllers.Resources;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationRoles.Queries.GetApplicationRoles;
 
public sealed class GetApplicationRolesQueryHandler : IQueryHandler<GetApplicationRolesQuery, List<ApplicationRoleResource>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetApplicationRolesQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<Result<List<ApplicationRoleResource>>> Handle(GetApplicationRolesQuery request, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        
        // Sorting by Name runs in memory after ToListAsync, so it uses .NET string comparison
        // rather than database collation. HasUsers and Permissions come from the role's user links
        // and identity-role links in the same query. CompanyId is filled from the current company
        // rather than from the row, which the filter makes equal.
        var result = (await _context.ApplicationRoles
            .Where(r => r.CompanyId == companyId)
            .Where(r => r.Shortcut != "admin" && r.Shortcut != "importer")
            .AsNoTracking()
            .Select(r => new ApplicationRoleResource
            {
                Id = r.Id,
                Name = r.Name,
                IsActive = r.IsActive,
                Shortcut = r.Shortcut,
                ErpName = r.ErpName,
                CanCopyToDeputy = r.CanCopyToDeputy,
                CompanyId = companyId.ToString(),
                HasUsers = r.ApplicationRoleApplicationUser.Any(),
                Permissions = r.ApplicationRolePermission.Select(p => new IdentityRoleResource()
                {
                    Id = p.IdentityRoleId,
                    Name = p.IdentityRole.Name
                }).ToList()
            })
            .ToListAsync(cancellationToken)).OrderBy(r => r.Name).ToList();
        
        return Result.Success(result);
    }
}
