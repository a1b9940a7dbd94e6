/*
 * Request for the public view of one application, by id.
 */
using MediatR;

namespace Application.CaApplication.UserApplications.Queries.GetPublicUserApplicationDetails;

public record GetPublicUserApplicationDetailsQuery(int Id) : IRequest<UserApplicationPublicViewModel>;
