/*
 * Converts the plain command into the resource-based create command and sends it through MediatR,
 * with ForUserId as owner and the current user as creator. A forbidden result becomes
 * ForbiddenAccessException, any other failure an InvalidOperationException with the joined errors,
 * and success yields one application id.
 */
using System.Net;
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Controllers.Resources;
using MediatR;
using CreateUserApplicationFromResourceCommand = Application.CaApplication.UserApplications.Commands.CreateUserApplicationCommand;

namespace Application.CaApplication.UserApplications.Commands.CreateUserApplication;

/// <summary>
/// Files the request through the resource-based create command, which holds the validation and
/// the creation, and answers with the id of the first application created.
/// </summary>
public class CreateUserApplicationCommandHandler(ICurrentUserService currentUserService, ISender sender)
    : IRequestHandler<CreateUserApplicationCommand, int>
{
    public async Task<int> Handle(CreateUserApplicationCommand request, CancellationToken cancellationToken)
    {
        // GetUserIdOrThrow runs before anything is sent, so a caller without a user id fails here.
        var result = await sender.Send(new CreateUserApplicationFromResourceCommand(new CreateUserApplicationResource
        {
            ApplicationId = request.ApplicationId,
            OwnerId = request.ForUserId.ToString(),
            CreatedBy = currentUserService.GetUserIdOrThrow(),
            StartDate = request.StartDate,
            EndDate = request.EndDate,
            TimeStart = request.TimeStart,
            TimeEnd = request.TimeEnd,
            DeputyId = request.DeputyId,
            Substantiation = request.Substantiation,
            Description = request.Description,
            TermsAccepted = request.TermsAccepted,
        }), cancellationToken);

        if (result.Failed)
        {
            if (result.HttpStatusCode == HttpStatusCode.Forbidden)
                throw new ForbiddenAccessException();
            // NotFound and BadRequest failures alike end up in this exception.
            throw new InvalidOperationException(string.Join(", ", result.Errors));
        }

        // A periodic request can return several entries, and only the first one with an id is
        // returned.
        var created = result.Value.FirstOrDefault(c => c.Id != null)
            ?? throw new InvalidOperationException(string.Join(", ", result.Value.Select(c => c.Error)));
        return created.Id!.Value;
    }
}
