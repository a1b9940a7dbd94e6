/*
 * Merges two half-filled work time records of one user and company into the destination and
 * deletes the source. The destination's missing start or end is filled from the source's single
 * known time, along with its original date and coordinates. Reversed dates are then swapped.
 * Changes are saved, a committed event is added, there is a second save, and the destination id is
 * returned.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Domain;
using Domain.WorkTimes;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimes.Commands.MergeWorkTime;

public class MergeWorkTimeCommandHandler : IRequestHandler<MergeWorkTimeCommand, int>
{
    private readonly IAppDbContext _context;

    public MergeWorkTimeCommandHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<int> Handle(MergeWorkTimeCommand request, CancellationToken cancellationToken)
    {
        var src = await _context.WorkTimes.FirstOrDefaultAsync(x => x.Id == request.Src, cancellationToken);
        var dest = await _context.WorkTimes.FirstOrDefaultAsync(x => x.Id == request.Dest, cancellationToken);
        if (src is null) throw new NotFoundException(nameof(src), request.Src);
        if (dest is null) throw new NotFoundException(nameof(dest), request.Dest);

        if (src.UserId != dest.UserId || src.CompanyId != dest.CompanyId)
        {
            throw new Exception("Invalid WorkTime merge operation.");
        }

        // A record that already has both a start and an end is complete and has no free side to
        // take the other's time, so the merge is refused.
        if ((src.StartDate.HasValue && src.EndDate.HasValue)
            || (dest.StartDate.HasValue && dest.EndDate.HasValue))
        {
            throw new Exception("Invalid WorkTime merge operation.");
        }

        if (dest.StartDate is null)
        {
            // The inner ??= also writes into src: when src has only an end, its StartDate becomes
            // that end, so the end-side block below reads the same value through src.StartDate.
            dest.StartDate ??= src.StartDate ??= src.EndDate;
            dest.StartDateOriginal ??= src.StartDateOriginal ??= src.EndDateOriginal;
            dest.StartLatitude ??= src.StartLatitude ??= src.EndLatitude;
            dest.StartLongitude ??= src.StartLongitude ??= src.EndLongitude;
        }

        if (dest.EndDate is null)
        {
            dest.EndDate ??= src.StartDate ??= src.EndDate;
            dest.EndDateOriginal ??= src.StartDateOriginal ??= src.EndDateOriginal;
            dest.EndLatitude ??= src.StartLatitude ??= src.EndLatitude;
            dest.EndLongitude ??= src.StartLongitude ??= src.EndLongitude;
        }

        // Example: dest has only EndDate 08:00 and src only StartDate 16:00, so dest gets
        // StartDate 16:00 and the dates and their originals are exchanged to give 08:00–16:00.
        if (dest.StartDate > dest.EndDate)
        {
            var dest_StartDate = dest.StartDate;
            var dest_StartDateOriginal = dest.StartDateOriginal;
            dest.StartDate = dest.EndDate;
            dest.StartDateOriginal = dest.EndDateOriginal;
            dest.EndDate = dest_StartDate;
            dest.EndDateOriginal = dest_StartDateOriginal;
        }

        dest.AddDomainEvent(new WorkTimeUpdatedEvent(dest));

        _context.WorkTimes.Remove(src);
        src.AddDomainEvent(new WorkTimeRemovedEvent(src.Id));

        await _context.SaveChangesAsync(cancellationToken);

        dest.AddDomainEvent(new WorkTimeCommittedEvent(dest)); // recalculate rounds for dest

        await _context.SaveChangesAsync(cancellationToken);

        return dest.Id;
    }
}
