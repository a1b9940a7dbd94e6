/*
 * Request to ask for one user application to be cancelled, with a note.
 */
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.RequestUserApplicationCancel;

public record RequestUserApplicationCancelCommand : IRequest
{
    public int UserApplicationId { get; init; }
    public string Note { get; init; }
}
