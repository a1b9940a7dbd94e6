using System.Net;
using Application.CaApplication.Common.Exceptions;
using Application.Controllers.ViewModels;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.RequestUserApplicationCancel;

/// <summary>
/// The owner asks to cancel an application: goes through the own-cancel flow, which files a
/// cancellation application where the definition requires one and cancels directly otherwise.
/// </summary>
public class RequestUserApplicationCancelCommandHandler(ISender sender) : IRequestHandler<RequestUserApplicationCancelCommand>
{
    public async Task Handle(RequestUserApplicationCancelCommand request, CancellationToken cancellationToken)
    {
        var result = await sender.Send(new CancelOwnUserApplicationCommand(request.UserApplicationId,
            new ApplicationChangeStatusViewModel { Note = request.Note }), cancellationToken);

        if (result.Failed)
        {
            throw result.HttpStatusCode switch
            {
                HttpStatusCode.NotFound => new NotFoundException(string.Join(", ", result.Errors)),
                HttpStatusCode.Forbidden => new ForbiddenAccessException(),
                _ => new InvalidOperationException(string.Join(", ", result.Errors)),
            };
        }
    }
}
