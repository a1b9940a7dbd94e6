/*
 * Forwards the request to ChangeUserApplicationDatesCommand and turns a failed result into an
 * exception. Callers of this command therefore see an exception where the inner command returns a
 * result.
 */
using System.Net;
using Application.CaApplication.Common.Exceptions;
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.ChangeUserApplicationDate;

/// <summary>
/// Moves an application to new dates through ChangeUserApplicationDatesCommand, which holds the
/// checks and the change itself.
/// </summary>
public class ChangeUserApplicationDateCommandHandler(ISender sender) : IRequestHandler<ChangeUserApplicationDateCommand>
{
    public async Task Handle(ChangeUserApplicationDateCommand request, CancellationToken cancellationToken)
    {
        var result = await sender.Send(new ChangeUserApplicationDatesCommand(request.UserApplicationId, request.StartDate, request.EndDate,
            request.TimeStart, request.TimeEnd), cancellationToken);

        if (result.Failed)
        {
            // NotFound and all other failures carry the errors joined by ", ", while Forbidden
            // drops them. For example, a BadRequest with errors "a" and "b" becomes an
            // InvalidOperationException reading "a, b".
            throw result.HttpStatusCode switch
            {
                HttpStatusCode.NotFound => new NotFoundException(string.Join(", ", result.Errors)),
                HttpStatusCode.Forbidden => new ForbiddenAccessException(),
                _ => new InvalidOperationException(string.Join(", ", result.Errors)),
            };
        }
    }
}
