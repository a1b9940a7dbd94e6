/*
 * Lists the additional parameter rows that belong to one application, projected to brief objects.
 */
using Application.Abstractions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationHrItemParameters.Queries.GetApplicationHrItemParameters;

public class GetApplicationHrItemDefaultValueRuleAdditionalParametersQueryHandler : IRequestHandler<GetApplicationHrItemParametersQuery, ICollection<ApplicationHrItemParameterBrief>>
{
    private readonly IAppDbContext _context;

    public GetApplicationHrItemDefaultValueRuleAdditionalParametersQueryHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<ICollection<ApplicationHrItemParameterBrief>> Handle(GetApplicationHrItemParametersQuery request, CancellationToken cancellationToken)
    {
        // The projection runs inside the query, so only three columns are read; an application
        // with no rows, or one that does not exist, gives an empty list rather than an error, and
        // no ordering is applied.
        return await _context.ApplicationHrItemDefaultValueRuleAdditionalParameters
            .Where(x => x.ApplicationId == request.ApplicationId)
            .Select(x => new ApplicationHrItemParameterBrief(x.Id, x.ElementId, x.ElementParentId))
            .ToListAsync(cancellationToken);
    }
}
