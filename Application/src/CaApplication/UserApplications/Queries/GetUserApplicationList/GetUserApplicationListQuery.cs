/*
 * Request for the newest applications of one definition, capped at Limit.
 */
using MediatR;

namespace Application.CaApplication.UserApplications.Queries.GetUserApplicationList;

public record GetUserApplicationListQuery : IRequest<List<UserApplicationListViewModel>>
{
    public int ApplicationTypeId { get; init; }
    public int Limit { get; init; }
}
