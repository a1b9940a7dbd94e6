/*
 * MediatR request that asks for the user id matching a domain and username.
 */
using MediatR;

namespace Application.CaApplication.ApplicationUsers.Queries.GetDomainUserId;

public record GetDomainUserIdQuery(string Domain, string Username)
    : IRequest<string>;
