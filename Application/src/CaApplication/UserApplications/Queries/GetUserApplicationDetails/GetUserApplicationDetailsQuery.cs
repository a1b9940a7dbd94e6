/*
 * Request for the full view of one application, by id.
 */
using MediatR;

namespace Application.CaApplication.UserApplications.Queries.GetUserApplicationDetails;

public record GetUserApplicationDetailsQuery(int Id) : IRequest<UserApplicationViewModel>;
