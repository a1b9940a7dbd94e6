/*
 * MediatR request that carries a multi-application creation model and is answered with a list of
 * MultiApplicationResponse results.
 */
using Application.Controllers.Resources;
using MediatR;

namespace Application.CaApplication.UserApplications.Queries;

public record EnsureCanCreateUserApplicationQuery(CreateMultiApplicationResource Model) 
    : IRequest<List<MultiApplicationResponse>>;
