/*
 * Answers a query for one application's default value rules by running a single Entity Framework
 * projection against the injected context, with no change tracking or saving. Rule parameter
 * values and default values are both shaped into the same parameter brief type, so callers can
 * read either list the same way.
 */
using Application.Abstractions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationHrItemDefaultValueRules.Queries.GetApplicationHrItemDefaultValueRules;

/// <summary>
/// Builds one brief per default value rule of an application, with its parameter values and default
/// values nested inside.
/// </summary>
public class GetApplicationHrItemDefaultValueRulesQueryHandler : IRequestHandler<GetApplicationHrItemDefaultValueRulesQuery, ICollection<ApplicationHrItemDefaultValueRuleBrief>>
{
    private readonly IAppDbContext _context;

    /// <summary>
    /// The context comes from the caller, usually dependency injection, and is used only to read.
    /// </summary>
    public GetApplicationHrItemDefaultValueRulesQueryHandler(IAppDbContext context)
    {
        _context = context;
    }

    /// <summary>
    /// Rules are matched on request.ApplicationId, so an application without rules gets an empty
    /// list rather than null. In each default value brief, Id and ElementId both hold the value's
    /// ElementId. Its ElementParentId takes the owning rule's ElementId, because a default value
    /// carries no parent of its own.
    /// </summary>
    public async Task<ICollection<ApplicationHrItemDefaultValueRuleBrief>> Handle(GetApplicationHrItemDefaultValueRulesQuery request, CancellationToken cancellationToken)
    {
        // Read-only, so tracking is turned off; the nested lists come back in the same query.
        return await _context.ApplicationHrItemDefaultValueRules
            .AsNoTracking()
            .Where(x => x.ApplicationId == request.ApplicationId)
            .Select(x => new ApplicationHrItemDefaultValueRuleBrief
            {
                ElementId = x.ElementId,
                DepartmentId = x.DepartmentId,
                Parameters = x.ParameterValues.Select(p => new ApplicationHrItemDefaultValueRuleParameterBrief
                {
                    Id = p.DictionaryValueId,
                    Value = p.Value,
                    ElementId = p.DictionaryElementId,
                    ElementParentId = p.DictionaryElementParentId
                }).ToList(),
                Values = x.DefaultValues.Select(v => new ApplicationHrItemDefaultValueRuleParameterBrief
                {
                    Id = v.ElementId,
                    Value = v.Value,
                    ElementId = v.ElementId,
                    ElementParentId = x.ElementId
                }).ToList()
            })
            .ToListAsync(cancellationToken);
    }
}
