using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using AutoMapper;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimeScheduleConfigurationCardReaders.Commands.RemoveWorkTimeCardReader;

public class RemoveWorkTimeCardReaderCommandHandler : IRequestHandler<RemoveWorkTimeCardReaderCommand>
{
    private readonly IAppDbContext _context;

    public RemoveWorkTimeCardReaderCommandHandler(IAppDbContext context)
    {
        _context = context;
    }
    public async Task Handle(RemoveWorkTimeCardReaderCommand request, CancellationToken cancellationToken)
    {
        // The lookup is by Id alone and does not check which configuration the row belongs to.
        var entity = await _context.WorkTimeScheduleConfigurationCardReaders
            .FirstOrDefaultAsync(x => x.Id == request.Id, cancellationToken);

        // A missing or already removed row raises NotFoundException instead of passing silently.
        if (entity is null)
        {
            throw new NotFoundException(nameof(entity), request.Id);
        }

        _context.WorkTimeScheduleConfigurationCardReaders.Remove(entity);
        
        // Nothing is deleted until this save runs.
        await _context.SaveChangesAsync(cancellationToken);
    }
}
