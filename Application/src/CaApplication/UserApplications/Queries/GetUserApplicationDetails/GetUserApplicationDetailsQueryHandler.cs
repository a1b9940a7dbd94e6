/*
 * Loads an application's full view through the shared projection, limited to the current company,
 * and returns it only if the user passes the access check.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Core;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Queries.GetUserApplicationDetails;

public class GetUserApplicationDetailsQueryHandler(ICurrentUserService currentUserService, IAppDbContext context, IRepositoryWrapper repository)
    : IRequestHandler<GetUserApplicationDetailsQuery, UserApplicationViewModel>
{
    public async Task<UserApplicationViewModel> Handle(GetUserApplicationDetailsQuery request, CancellationToken cancellationToken)
    {
        var (companyId, userId) = currentUserService.GetCompanyAndUserIdOrThrow();

        // The projection is applied in the query, so the view is built from the selected columns
        // only.
        var result = await context.UserApplications
            .Where(a => a.Id == request.Id && a.CompanyId == companyId)
            .Select(UserApplicationViewModel.Projection)
            .FirstOrDefaultAsync(cancellationToken)
            ?? throw new NotFoundException(nameof(Domain.UserApplication), request.Id);

        // The check follows the load, so an unknown id gives NotFound before access is judged, and
        // a known id the user may not see gives Forbidden.
        if (!repository.UserApplication.UserApplicationAccess(userId, companyId, request.Id))
            throw new ForbiddenAccessException();

        return result;
    }
}
