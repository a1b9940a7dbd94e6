/*
 * MediatR request that carries one email string and expects a string in reply.
 */
using MediatR;

namespace Application.CaApplication.ApplicationUsersCompany.Queries;

public record GetDomainByEmailQuery(string Email) : IRequest<string>;
