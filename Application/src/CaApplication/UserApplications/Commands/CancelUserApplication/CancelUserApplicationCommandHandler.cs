using System.Net;
using Application.CaApplication.Common.Exceptions;
using Application.Controllers.ViewModels;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.CancelUserApplication;

/// <summary>
/// Cancels through the own-cancel flow, which checks the cancel rights and undoes what the
/// application booked (overtime, delegation work times, cache).
/// </summary>
public class CancelUserApplicationCommandHandler(ISender sender) : IRequestHandler<CancelUserApplicationCommand>
{
    public async Task Handle(CancelUserApplicationCommand request, CancellationToken cancellationToken)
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
