/*
 * Validates and records changes to an updated work time: an optional calendar conflict check, a
 * start-location check when the owner edits their own entry, a change-history row when entrance or
 * exit times moved, then creation of related applications through the repository. The history step
 * compares against the newest stored history row, so the previous after-values become the new
 * before-values. A throwing check stops every later step.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.WorkTimes;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.WorkTimes.EventHandlers;

public class WorkTimeUpdatedEventHandler : INotificationHandler<WorkTimeUpdatedEvent>
{
  private readonly ILogger<WorkTimeUpdatedEventHandler> _logger;
  private readonly ICalendarEventConflictManager _calendarEventConflictManager;
  private readonly IWorkTimeRepository _workTimeRepository;
  private readonly ICurrentUserService _currentUserService;
  private readonly IAppDbContext _context;

  public WorkTimeUpdatedEventHandler(
    ILogger<WorkTimeUpdatedEventHandler> logger,
    ICalendarEventConflictManager calendarEventConflictManager,
    IWorkTimeRepository workTimeRepository,
    ICurrentUserService currentUserService,
    IAppDbContext context)
  {
    _logger = logger;
    _calendarEventConflictManager = calendarEventConflictManager;
    _workTimeRepository = workTimeRepository;
    _currentUserService = currentUserService;
    _context = context;
  }

  public async Task Handle(WorkTimeUpdatedEvent notification, CancellationToken cancellationToken)
  {
    _logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);
    // The event decides whether conflicts are checked; when ValidateConflicts is false the
    // conflict check is skipped entirely.
    if (notification.ValidateConflicts)
      ThrowIfConflictedEvent(notification);
    await ThrowIfInvalidCoordinates(notification);
    await CreateHistory(notification);
    await _workTimeRepository.CreateRelatedApplications(notification.WorkTime);
  }

  private async Task CreateHistory(WorkTimeUpdatedEvent notification)
  {
    // Newest history row for this entry by CreatedDate; AsNoTracking keeps it out of the change
    // tracker since it is only read.
    var currentWt = await _context.WorkTimeChangeHistories.OrderByDescending(x => x.CreatedDate)
      .AsNoTracking()
      .FirstOrDefaultAsync(x => x.WorkTimeId == notification.WorkTime.Id);

    // Without an earlier history row there is nothing to compare against, so no row is added.
    if (currentWt is null) return;
    // Only time of day is compared, so changing just the date, type or coordinates records
    // nothing. Example: stored 08:00 to 16:00 and new 08:00 to 16:30 differ in exit, so a row is
    // added.
    if (currentWt.EntranceAfter == notification.WorkTime.StartDate?.TimeOfDay
        && currentWt.ExitAfter == notification.WorkTime.EndDate?.TimeOfDay)
      return;

    // Before-values come from the previous row's after-values, chaining each change onto the one
    // before it.
    notification.WorkTime.ChangeHistories.Add(new WorkTimeChangeHistory
    {
      UserId = _currentUserService.UserId,
      EntranceAfter = notification.WorkTime.StartDate?.TimeOfDay,
      ExitAfter = notification.WorkTime.EndDate?.TimeOfDay,
      EntranceBefore = currentWt.EntranceAfter,
      ExitBefore = currentWt.ExitAfter
    });
  }

  private async Task ThrowIfInvalidCoordinates(WorkTimeUpdatedEvent notification)
  {
    // Same rule as on creation: only the owner's own edits have their start location validated.
    if (_currentUserService.UserId != notification.WorkTime.UserId)
      return;
    await _workTimeRepository.EnsureUserLocationValidated(notification.WorkTime.UserId,
      notification.WorkTime.CompanyId, notification.WorkTime.StartLatitude, notification.WorkTime.StartLongitude);
  }

  private void ThrowIfConflictedEvent(WorkTimeUpdatedEvent notification)
  {
    // Same single-day model as on creation, with Day as both start and end.
    if (!_calendarEventConflictManager.CanCreateEvent(notification.WorkTime.CompanyId,
          new CalendarEventConflictModel
          {
            Type = ValidatorType.FromWorkTime,
            UserId = notification.WorkTime.UserId,
            EventId = notification.WorkTime.Id,
            EventStart = notification.WorkTime.Day,
            EventEnd = notification.WorkTime.Day,
            StartTime = notification.WorkTime.StartDate,
            EndTime = notification.WorkTime.EndDate
          }, out var conflicts))
    {
      throw new CalendarEventConflictException(conflicts);
    }
  }
}
