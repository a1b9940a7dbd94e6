/*
 * MediatR query that returns the parameter briefs of one application, chosen by its id.
 */
using MediatR;

namespace Application.CaApplication.ApplicationHrItemParameters.Queries.GetApplicationHrItemParameters;

public record GetApplicationHrItemParametersQuery(int ApplicationId) : IRequest<ICollection<ApplicationHrItemParameterBrief>>;
