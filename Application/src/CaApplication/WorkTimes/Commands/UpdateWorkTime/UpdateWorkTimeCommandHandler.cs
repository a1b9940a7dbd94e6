/*
 * Updates an existing work-time record from an update command: it loads the entity by Id, throws
 * NotFoundException when none exists, and overwrites every editable field with the command's
 * values. It then saves twice. The first save persists the changes along with an update event. The
 * second save carries a commit event that is raised only once the first save has finished.
 */
using MediatR;
using Application.CaApplication.Common.Exceptions;
using Application.Abstractions;
using Domain.Abstractions;
using Domain;
using AutoMapper;
using Domain.WorkTimes;

namespace Application.CaApplication.WorkTimes.Commands.UpdateWorkTime;

public class UpdateWorkTimeCommandHandler : IRequestHandler<UpdateWorkTimeCommand>
{
    private readonly IAppDbContext _context;
    private readonly IMapper _mapper;
    public UpdateWorkTimeCommandHandler(IAppDbContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    public async Task Handle(UpdateWorkTimeCommand request, CancellationToken cancellationToken)
    {

        // FindAsync takes the key values as an object array; the command's Id is the only key
        // component.
        var entity = await _context.WorkTimes
             .FindAsync(new object[] { request.Id }, cancellationToken);

        if (entity == null)
        {
            throw new NotFoundException(nameof(entity), request.Id);
        }

        entity.CompanyId = request.CompanyId;
        entity.UserId = request.UserId;
        // Only the calendar date is kept, so a Day holding 14:30 is stored as midnight of that
        // same day.
        entity.Day = request.Day.Date;
        entity.StartDate = request.StartDate;
        entity.EndDate = request.EndDate;
        entity.StartLatitude = request.StartLatitude;
        entity.StartLongitude = request.StartLongitude;
        entity.EndLatitude = request.EndLatitude;
        entity.EndLongitude = request.EndLongitude;
        entity.TimeType = request.TimeType;
        entity.Origin = request.Origin;
        entity.AddDomainEvent(new WorkTimeUpdatedEvent(entity, true));

        await _context.SaveChangesAsync(cancellationToken);

        // This line runs only if the first save returned without throwing, so a failed update
        // never raises the commit event.
        entity.AddDomainEvent(new WorkTimeCommittedEvent(entity));

        await _context.SaveChangesAsync(cancellationToken);
    }
}
