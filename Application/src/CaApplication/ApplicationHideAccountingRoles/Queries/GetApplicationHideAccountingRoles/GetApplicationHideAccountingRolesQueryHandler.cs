/*
 * Answers a query for one application by reading the role ids linked to it in the
 * hide-accounting-roles set and returning them as a list.
 */
using Application.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationHideAccountingRoles.Queries.GetApplicationHideAccountingRoles;

public class GetApplicationHideAccountingRolesQueryHandler : IRequestHandler<GetApplicationHideAccountingRolesQuery, ICollection<int>>
{
    private readonly IAppDbContext _context;

    public GetApplicationHideAccountingRolesQueryHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<ICollection<int>> Handle(GetApplicationHideAccountingRolesQuery request, CancellationToken cancellationToken)
    {
        // Projecting to RoleId before ToListAsync fetches only that column; an application with no
        // rows gives an empty list, not null, and repeated role ids are kept as stored.
        return await _context.ApplicationHideAccountingRoles.Where(x => x.ApplicationId == request.ApplicationId).Select(x => x.RoleId).ToListAsync(cancellationToken);
    }
}
