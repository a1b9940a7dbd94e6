/*
 * MediatR query that asks, by application id, for the default-value rule briefs of one
 * application.
 */
using MediatR;

namespace Application.CaApplication.ApplicationHrItemDefaultValueRules.Queries.GetApplicationHrItemDefaultValueRules;

public record GetApplicationHrItemDefaultValueRulesQuery(int ApplicationId) : IRequest<ICollection<ApplicationHrItemDefaultValueRuleBrief>>;
