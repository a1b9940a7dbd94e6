/*
 * Loads the application and its cached definition, and checks the user's right to reject using the
 * accept, force and force-admin permissions. It then records the rejection, sends the Delegates
 * mails and commits, in that order.
 */
using Application.Abstractions;
using Application.Applications;
using Application.CaApplication.Common.Exceptions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Repositories;
using Domain;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.RejectUserApplication;

/// <summary>
/// Rejects the application as the signed-in user and mails the owner.
/// </summary>
public class RejectUserApplicationCommandHandler(ICurrentUserService currentUserService, IRepositoryWrapper repository, ICache cache)
    : IRequestHandler<RejectUserApplicationCommand>
{
    public async Task Handle(RejectUserApplicationCommand request, CancellationToken cancellationToken)
    {
        var (companyId, userId) = currentUserService.GetCompanyAndUserIdOrThrow();
        var application = await repository.UserApplication.Find(request.UserApplicationId)
            ?? throw new NotFoundException(nameof(UserApplication), request.UserApplicationId);
        // First throws if the cache holds no definition with this id.
        var definition = repository.UserApplication.ApplicationCache.GetCache().First(c => c.Id == application.ApplicationId);

        // The definition is passed twice, along with the CanApplicationAccept,
        // CanApplicationAcceptForceAdmin and CanApplicationAcceptForce results. A false result
        // ends the command as forbidden before anything changes.
        if (!UserApplicationAcceptanceAccessHelper.Reject(application, definition, definition, userId, currentUserService.CanApplicationAccept(),
                currentUserService.CanApplicationAcceptForceAdmin(), currentUserService.CanApplicationAcceptForce(), companyId, cache, repository))
            throw new ForbiddenAccessException();

        // Commit is called only after Reject and SendEmails both return. The mail type here is
        // Delegates, where approval uses WaitingAccept.
        await repository.UserApplication.Reject(application, userId, request.Note);
        repository.UserApplication.SendEmails(application, definition, request.Note, false, UserApplicationEmailType.Delegates);
        await repository.Commit();
    }
}
