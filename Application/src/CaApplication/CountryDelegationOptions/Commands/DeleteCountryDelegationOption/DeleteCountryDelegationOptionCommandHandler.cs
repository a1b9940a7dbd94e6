/*
 * Deletes one country delegation option by id, in the same steps as the currency option delete. It
 * loads the row through the injected database context and throws NotFoundException when none
 * matches. Otherwise it removes the row and saves.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using Microsoft.EntityFrameworkCore;
using MediatR;

namespace Application.CaApplication.CountryDelegationOptions.Commands.DeleteCountryDelegationOption;

public class DeleteCountryDelegationOptionCommandHandler : IRequestHandler<DeleteCountryDelegationOptionCommand>
{
    private readonly IAppDbContext _context;

    public DeleteCountryDelegationOptionCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    /// <summary>
    /// Throws NotFoundException when no option has the given id, rather than deleting nothing
    /// without notice.
    /// </summary>
    public async Task Handle(DeleteCountryDelegationOptionCommand request, CancellationToken cancellationToken)
    {
        // Loading the entity first lets Remove mark it for deletion, and a missing id comes back
        // as null rather than an exception.
        var option = await _context.CountryDelegationOptions.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);
        if (option == null)
        {
            throw new NotFoundException("entity", request.Id);
        }

        _context.CountryDelegationOptions.Remove(option);
        // Only this save sends the delete to the database, and until then the row still exists.
        await _context.SaveChangesAsync(cancellationToken);
    }
}
