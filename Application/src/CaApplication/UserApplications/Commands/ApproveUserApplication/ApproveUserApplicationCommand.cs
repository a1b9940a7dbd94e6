/*
 * Request to approve one user application, with the approver's note.
 */
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.ApproveUserApplication;

public record ApproveUserApplicationCommand : IRequest
{
    public int UserApplicationId { get; init; }
    public string Note { get; init; }
}
