/*
 * Deletes one card reader link by Id. The lookup also filters through the configuration's
 * CompanyId against the current user's company, so a match needs both conditions. When no row
 * matches, it throws instead of saving.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using AutoMapper;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimeScheduleConfigurationCardReaders.Commands.RemoveWorkTimeCardReader;

public class RemoveWorkTimeCardReaderCommandHandler : IRequestHandler<RemoveWorkTimeCardReaderCommand>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public RemoveWorkTimeCardReaderCommandHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }
    public async Task Handle(RemoveWorkTimeCardReaderCommand request, CancellationToken cancellationToken)
    {
        // The lookup is limited to the configuration of the caller's company.
        var entity = await _context.WorkTimeScheduleConfigurationCardReaders
            .FirstOrDefaultAsync(x => x.Id == request.Id && x.Configuration!.CompanyId == _currentUserService.CompanyId, cancellationToken);

        // A missing, already removed or other company's row raises NotFoundException instead of passing silently.
        if (entity is null)
        {
            // The exception is given the literal name "entity" and the requested Id, not a type
            // name.
            throw new NotFoundException(nameof(entity), request.Id);
        }

        // Remove only marks the tracked entity as deleted, and the row stays in the database until
        // the following SaveChangesAsync.
        _context.WorkTimeScheduleConfigurationCardReaders.Remove(entity);
        
        await _context.SaveChangesAsync(cancellationToken);
    }
}
