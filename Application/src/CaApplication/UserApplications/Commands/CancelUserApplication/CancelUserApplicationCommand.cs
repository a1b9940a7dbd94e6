/*
 * Request to cancel one user application, with a note.
 */
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.CancelUserApplication;

public record CancelUserApplicationCommand : IRequest
{
    public int UserApplicationId { get; init; }
    public string Note { get; init; }
}
