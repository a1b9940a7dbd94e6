/*
 * Looks up one application role by id and returns its id and name as a FindRoleDto, reading
 * without change tracking. When no role matches, a NotFoundException naming "role" and the
 * requested id is thrown, so callers never receive null.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationRoles.Queries.FindRole;

public class FindRoleQueryHandler : IRequestHandler<FindRoleQuery, FindRoleDto>
{
    private readonly IAppDbContext _dbContext;

    public FindRoleQueryHandler(IAppDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<FindRoleDto> Handle(FindRoleQuery request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(_dbContext, "dbContext");

        return await _dbContext.ApplicationRoles
                   .Where(r => r.Id == request.RoleId)
                   .Select(r => new FindRoleDto(r.Id, r.Name))
                   .AsNoTracking()
                   .FirstOrDefaultAsync(cancellationToken) ??
               throw new NotFoundException("role", request.RoleId);
    }
}
