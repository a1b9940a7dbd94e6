using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Core;
using Application.Core.Repositories;
using Domain;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.RejectUserApplication;

/// <summary>
/// Rejects the application as the signed-in user and mails the owner.
/// </summary>
public class RejectUserApplicationCommandHandler(ICurrentUserService currentUserService, IRepositoryWrapper repository)
    : IRequestHandler<RejectUserApplicationCommand>
{
    public async Task Handle(RejectUserApplicationCommand request, CancellationToken cancellationToken)
    {
        var userId = currentUserService.GetUserIdOrThrow();
        var application = await repository.UserApplication.Find(request.UserApplicationId)
            ?? throw new NotFoundException(nameof(UserApplication), request.UserApplicationId);
        var definition = repository.UserApplication.ApplicationCache.GetCache().First(c => c.Id == application.ApplicationId);

        await repository.UserApplication.Reject(application, userId, request.Note);
        repository.UserApplication.SendEmails(application, definition, request.Note, false, UserApplicationEmailType.Delegates);
        await repository.Commit();
    }
}
