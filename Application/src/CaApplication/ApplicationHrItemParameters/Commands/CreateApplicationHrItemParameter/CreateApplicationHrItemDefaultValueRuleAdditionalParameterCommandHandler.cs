/*
 * Creates one additional parameter row for an application's HR item default-value rules and
 * returns its id. The handler confirms the application exists, builds the entity through the
 * domain factory, adds it to the context and saves.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationHrItemParameters.Commands.CreateApplicationHrItemParameter;

public class CreateApplicationHrItemDefaultValueRuleAdditionalParameterCommandHandler : IRequestHandler<CreateApplicationHrItemParameterCommand, int>
{
    private readonly IAppDbContext _context;

    public CreateApplicationHrItemDefaultValueRuleAdditionalParameterCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<int> Handle(CreateApplicationHrItemParameterCommand request, CancellationToken cancellationToken)
    {
        // A missing application ends the request with NotFoundException before anything is added,
        // so no row is written for it.
        if (!await _context.Applications.AnyAsync(x => x.Id == request.ApplicationId, cancellationToken))
        {
            throw new NotFoundException("Application", request.ApplicationId);
        }

        var entity = ApplicationHrItemDefaultValueRuleAdditionalParameter.Create(
            request.ApplicationId,
            request.ElementId,
            request.ElementParentId
        );

        _context.ApplicationHrItemDefaultValueRuleAdditionalParameters.Add(entity);

        await _context.SaveChangesAsync(cancellationToken);

        // The id is read after the save, which is when EF Core fills in store-generated keys.
        return entity.Id;
    }
}
