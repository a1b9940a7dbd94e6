using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Core;
using Application.Core.Repositories;
using Domain;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.CancelUserApplication;

/// <summary>
/// Cancels the application as the signed-in user.
/// </summary>
public class CancelUserApplicationCommandHandler(ICurrentUserService currentUserService, IRepositoryWrapper repository)
    : IRequestHandler<CancelUserApplicationCommand>
{
    public async Task Handle(CancelUserApplicationCommand request, CancellationToken cancellationToken)
    {
        var userId = currentUserService.GetUserIdOrThrow();
        var application = await repository.UserApplication.Find(request.UserApplicationId)
            ?? throw new NotFoundException(nameof(UserApplication), request.UserApplicationId);

        await repository.UserApplication.Cancel(application, userId, request.Note);
        var definition = repository.UserApplication.ApplicationCache.GetCache().First(c => c.Id == application.ApplicationId);
        repository.UserApplication.SendEmails(application, definition, request.Note, false, UserApplicationEmailType.Delegates);
        await repository.Commit();
    }
}
