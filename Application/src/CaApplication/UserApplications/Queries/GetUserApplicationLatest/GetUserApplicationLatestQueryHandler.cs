/*
 * Reads the reference application's owner, definition and start date within the company, and
 * checks the user's access to it. It then lists the owner's other applications of that definition
 * that start no later than the reference.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.CaApplication.UserApplications.Queries.GetUserApplicationDetails;
using Application.Core;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Queries.GetUserApplicationLatest;

/// <summary>
/// The owner's earlier applications of the same definition, newest first.
/// </summary>
public class GetUserApplicationLatestQueryHandler(ICurrentUserService currentUserService, IAppDbContext context, IRepositoryWrapper repository)
    : IRequestHandler<GetUserApplicationLatestQuery, List<UserApplicationViewModel>>
{
    public async Task<List<UserApplicationViewModel>> Handle(GetUserApplicationLatestQuery request, CancellationToken cancellationToken)
    {
        var (companyId, userId) = currentUserService.GetCompanyAndUserIdOrThrow();
        // Only three fields are read, and their values feed the filter of the second query.
        var application = await context.UserApplications
            .Where(a => a.Id == request.UserApplicationId && a.CompanyId == companyId)
            .Select(a => new { a.OwnerId, a.ApplicationId, a.StartDate })
            .FirstOrDefaultAsync(cancellationToken)
            ?? throw new NotFoundException(nameof(Domain.UserApplication), request.UserApplicationId);

        if (!repository.UserApplication.UserApplicationAccess(userId, companyId, request.UserApplicationId))
            throw new ForbiddenAccessException();

        // The reference itself is excluded by Id, and applications starting on the same date are
        // included. Applications of the company's other definitions or owners never appear.
        return await context.UserApplications
            .Where(a => a.CompanyId == companyId && a.OwnerId == application.OwnerId && a.ApplicationId == application.ApplicationId
                && a.Id != request.UserApplicationId && a.StartDate <= application.StartDate)
            .OrderByDescending(a => a.StartDate)
            .Select(UserApplicationViewModel.Projection)
            .ToListAsync(cancellationToken);
    }
}
