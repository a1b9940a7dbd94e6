/*
 * Loads the tracked application within the current company and checks that the user may access it.
 * It then sets the new text, saves it, and refreshes that application's cache entry, so the cache
 * and the database agree.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Core;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.UserApplications.Commands.UpdateUserApplicationSubstantiation;

/// <summary>
/// Replaces the substantiation (the owner's reason) of an application of the current company.
/// </summary>
public class UpdateUserApplicationSubstantiationCommandHandler(ICurrentUserService currentUserService, IAppDbContext context, IRepositoryWrapper repository)
    : IRequestHandler<UpdateUserApplicationSubstantiationCommand>
{
    public async Task Handle(UpdateUserApplicationSubstantiationCommand request, CancellationToken cancellationToken)
    {
        var (companyId, userId) = currentUserService.GetCompanyAndUserIdOrThrow();

        // Filtering by company makes another company's id look missing, so it gives NotFound
        // rather than Forbidden.
        var application = await context.UserApplications
            .FirstOrDefaultAsync(a => a.Id == request.Id && a.CompanyId == companyId, cancellationToken)
            ?? throw new NotFoundException(nameof(Domain.UserApplication), request.Id);

        // The access check runs before any change, so a refused user leaves the entity untouched.
        if (!repository.UserApplication.UserApplicationAccess(userId, companyId, request.Id))
            throw new ForbiddenAccessException();

        application.Substantiation = request.Substantiation;
        await context.SaveChangesAsync(cancellationToken);
        // The cache entry for this application is reloaded only after the save has completed.
        await repository.UserApplication.UserApplicationCache.LoadByCondition(a => a.Id == application.Id, context, true);
    }
}
