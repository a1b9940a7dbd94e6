/*
 * Deletes every default-value rule that matches both the application and the element, loading each
 * rule with its child collections first and removing them all in one save.
 */
using Application.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationHrItemDefaultValueRules.Commands.RemoveAllApplicationHrItemDefaultValueRules;

public class RemoveAllApplicationHrItemDefaultValueRulesCommandHandler : IRequestHandler<RemoveAllApplicationHrItemDefaultValueRulesCommand>
{
    private readonly IAppDbContext _context;

    public RemoveAllApplicationHrItemDefaultValueRulesCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task Handle(RemoveAllApplicationHrItemDefaultValueRulesCommand request, CancellationToken cancellationToken)
    {
        // Including both child collections makes the context track the children along with their
        // rule when the rule is removed; if nothing matches, the list is empty and the save writes
        // nothing.
        var list = await _context.ApplicationHrItemDefaultValueRules
            .Include(x => x.DefaultValues)
            .Include(x => x.ParameterValues)
            .Where(x => x.ApplicationId == request.ApplicationId && x.ElementId == request.ElementId)
            .ToListAsync(cancellationToken);

        _context.ApplicationHrItemDefaultValueRules.RemoveRange(list);

        await _context.SaveChangesAsync(cancellationToken);
    }
}
