/*
 * Deletes one additional parameter row by its id: it loads the row, throws NotFoundException when
 * none matches, then removes it and saves.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationHrItemParameters.Commands.RemoveApplicationHrItemParameter;

public class RemoveApplicationHrItemDefaultValueRuleAdditionalParameterCommandHandler : IRequestHandler<RemoveApplicationHrItemParameterCommand>
{
    private readonly IAppDbContext _context;

    public RemoveApplicationHrItemDefaultValueRuleAdditionalParameterCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task Handle(RemoveApplicationHrItemParameterCommand request, CancellationToken cancellationToken)
    {
        // The row is loaded first so a missing id can be reported, and because Remove needs a
        // tracked instance to mark as deleted.
        var entity = await _context.ApplicationHrItemDefaultValueRuleAdditionalParameters.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        if (entity == null)
        {
            throw new NotFoundException(nameof(entity), request.Id);
        }

        _context.ApplicationHrItemDefaultValueRuleAdditionalParameters.Remove(entity);

        // Nothing is deleted in the database until this save runs.
        await _context.SaveChangesAsync(cancellationToken);
    }
}
