/*
 * Loads the application and finds its definition in the cached definitions. It then checks that
 * the user may accept the application, records the acceptance with the user's role ids in this
 * company, and sends the waiting-accept mails. Commit runs last.
 */
using Application.Abstractions;
using Application.Applications;
using Application.CaApplication.Common.Exceptions;
using Application.Core;
using Application.Core.Repositories;
using Application.Core.Container;
using Domain;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.ApproveUserApplication;

/// <summary>
/// Records the signed-in user's acceptance step on the application and mails the next acceptor.
/// </summary>
public class ApproveUserApplicationCommandHandler(ICurrentUserService currentUserService, IRepositoryWrapper repository, ICache cache)
    : IRequestHandler<ApproveUserApplicationCommand>
{
    public async Task Handle(ApproveUserApplicationCommand request, CancellationToken cancellationToken)
    {
        var (companyId, userId) = currentUserService.GetCompanyAndUserIdOrThrow();
        var application = await repository.UserApplication.Find(request.UserApplicationId)
            ?? throw new NotFoundException(nameof(UserApplication), request.UserApplicationId);
        // First throws if the cache holds no definition with this id.
        var definition = repository.UserApplication.ApplicationCache.GetCache().First(c => c.Id == application.ApplicationId);

        if (!UserApplicationAcceptanceAccessHelper.AcceptApplicationAccess(application, definition, userId, currentUserService.CanApplicationAccept(), companyId, cache, repository))
            throw new ForbiddenAccessException();

        // Role ids are taken for the current company only, and they are passed to Acceptance.
        var userRoleIds = cache.Find(userId).GetUserRoleIds(companyId).ToList();

        // SendEmails receives the same application object after Acceptance has run on it, and
        // Commit is called only after both steps return.
        await repository.UserApplication.Acceptance(application, definition, userId, request.Note, userRoleIds);
        repository.UserApplication.SendEmails(application, definition, request.Note, false, UserApplicationEmailType.WaitingAccept);
        await repository.Commit();
    }
}
