/*
 * Reacts to a calendar day's hours changing by recalculating rounds for that day's work times. The
 * handler loads the work times for the event's company, user and day, keeping only those that came
 * from a terminal or the desktop app. If any are found, it sends one
 * RecalculateRoundsWorkTimeCommand with them, acting as the current user or else as the importer.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Interfaces;
using Application.Core;
using Application.CaApplication.WorkTimes.Commands.RecalculateRoundsWorkTime;
using Domain.CalendarDays;
using Domain.WorkTimes;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.CalendarDays.EventHandlers;

public class CalendarDayHoursChangedEventHandler : INotificationHandler<CalendarDayHoursChangedEvent>, ISecureLoggingBehaviour
{
    private IAppDbContext _context;
    private ICurrentUserService _currentUserService;
    private IUserRepository _userRepository;
    private ISender _mediator;

    public CalendarDayHoursChangedEventHandler(IAppDbContext context,
        ICurrentUserService currentUserService,
        IUserRepository userRepository,
        ISender mediator)
    {
        _context = context;
        _currentUserService = currentUserService;
        _userRepository = userRepository;
        _mediator = mediator;
    }
    
    public async Task Handle(CalendarDayHoursChangedEvent notification, CancellationToken cancellationToken)
    {
        await ValidateWorkTimeRounds(notification.CalendarDay, cancellationToken);
    }
    
    private async Task ValidateWorkTimeRounds(Domain.CalendarDay calendarDay, CancellationToken cancellationToken)
    {
        // The match on Day is exact, so only entries stored with the same date value as the
        // calendar day are picked up.
        var workTimes = await _context.WorkTimes
            .Where(x => x.CompanyId == calendarDay.CompanyId && x.Day == calendarDay.Day && x.UserId == calendarDay.UserId)
            .Where(c => c.Origin == WorkTimeOrigin.Terminal || c.Origin == WorkTimeOrigin.DesktopApp).ToListAsync(cancellationToken);

        // Returning here means no command is sent when there is nothing to recalculate.
        if (workTimes.Count == 0)
        {
            return;
        }

        // Falls back to the importer id when the current user service is null or has no UserId, so
        // the command still gets an acting user.
        var userId = _currentUserService?.UserId ?? await _userRepository.GetImporterId();
        
        await _mediator.Send(new RecalculateRoundsWorkTimeCommand { UserId = userId, CompanyId = calendarDay.CompanyId, WorkTimes = workTimes}, cancellationToken);
    }
}
