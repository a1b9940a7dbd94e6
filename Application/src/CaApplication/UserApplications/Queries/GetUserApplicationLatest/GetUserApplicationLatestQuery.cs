/*
 * Request for the applications listed alongside the one given by UserApplicationId.
 */
using Application.CaApplication.UserApplications.Queries.GetUserApplicationDetails;
using MediatR;

namespace Application.CaApplication.UserApplications.Queries.GetUserApplicationLatest;

public record GetUserApplicationLatestQuery : IRequest<List<UserApplicationViewModel>>
{
    public int UserApplicationId { get; init; }
}
