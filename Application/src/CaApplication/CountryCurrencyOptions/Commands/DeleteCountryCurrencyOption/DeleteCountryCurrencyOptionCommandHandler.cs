/*
 * Deletes one country currency option by id. It loads the entity through the injected database
 * context and throws NotFoundException when no row matches. Otherwise it marks the entity for
 * removal and saves.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using Microsoft.EntityFrameworkCore;
using MediatR;

namespace Application.CaApplication.CountryCurrencyOptions.Commands.DeleteCountryCurrencyOption;

public class DeleteCountryCurrencyOptionCommandHandler : IRequestHandler<DeleteCountryCurrencyOptionCommand>
{
    private readonly IAppDbContext _context;

    public DeleteCountryCurrencyOptionCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    /// <summary>
    /// Throws NotFoundException when no option has the given id, rather than deleting nothing
    /// without notice.
    /// </summary>
    public async Task Handle(DeleteCountryCurrencyOptionCommand request, CancellationToken cancellationToken)
    {
        // The entity is loaded so that Remove can mark it for deletion, and FirstOrDefaultAsync
        // gives null rather than throwing when no row matches.
        var option = await _context.CountryCurrencyOptions.FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);
        if (option == null)
        {
            throw new NotFoundException("entity", request.Id);
        }

        _context.CountryCurrencyOptions.Remove(option);
        // Until this save, Remove has only marked the entity, so nothing is deleted in the
        // database before it.
        await _context.SaveChangesAsync(cancellationToken);
    }
}
