/*
 * Request to reject one user application, with a note.
 */
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.RejectUserApplication;

public record RejectUserApplicationCommand : IRequest
{
    public int UserApplicationId { get; init; }
    public string Note { get; init; }
}
