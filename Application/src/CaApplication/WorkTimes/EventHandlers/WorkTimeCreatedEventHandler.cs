/*
 * Validates and enriches a newly created work time. It rejects calendar conflicts, checks the
 * start coordinates when the current user is the owner, appends an initial change-history entry
 * and asks the repository to create related applications. The checks run first, so a throwing
 * check stops before history or related applications are touched. Exceptions are not caught here
 * and leave Handle unchanged.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.Core.Repositories;
using Application.Core.Repositories.Calendar;
using Domain;
using Domain.WorkTimes;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.WorkTimes.EventHandlers;

public class WorkTimeCreatedEventHandler : INotificationHandler<WorkTimeCreatedEvent>
{
  private readonly ILogger<WorkTimeCreatedEventHandler> _logger;
  private readonly ICalendarEventConflictManager _calendarEventConflictManager;
  private readonly IWorkTimeRepository _workTimeRepository;
  private readonly ICurrentUserService _currentUserService;

  public WorkTimeCreatedEventHandler(
    ILogger<WorkTimeCreatedEventHandler> logger,
    ICalendarEventConflictManager calendarEventConflictManager,
    IWorkTimeRepository workTimeRepository,
    ICurrentUserService currentUserService)
  {
    _logger = logger;
    _calendarEventConflictManager = calendarEventConflictManager;
    _workTimeRepository = workTimeRepository;
    _currentUserService = currentUserService;
  }

  public async Task Handle(WorkTimeCreatedEvent notification, CancellationToken cancellationToken)
  {
    _logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);
    // A conflict throws CalendarEventConflictException carrying the conflicts found, and no later
    // step runs.
    ThrowIfConflictedEvent(notification);
    await ThrowIfInvalidCoordinates(notification);
    // The history entry is added to the entity's collection only; nothing is saved in this
    // handler.
    CreateHistory(notification);
    await _workTimeRepository.CreateRelatedApplications(notification.WorkTime);
    return;
  }

  private void CreateHistory(WorkTimeCreatedEvent notification)
  {
    // The first history entry holds only after-values; the before fields are not set because there
    // is no earlier state to copy.
    notification.WorkTime.ChangeHistories.Add(new WorkTimeChangeHistory
    {
      UserId = _currentUserService.UserId,
      EntranceAfter = notification.WorkTime.StartDate?.TimeOfDay,
      ExitAfter = notification.WorkTime.EndDate?.TimeOfDay
    });
  }

  private async Task ThrowIfInvalidCoordinates(WorkTimeCreatedEvent notification)
  {
    // Location is validated only when the current user created their own entry; entries made for
    // someone else skip the check.
    if (_currentUserService.UserId != notification.WorkTime.UserId)
      return;
    await _workTimeRepository.EnsureUserLocationValidated(notification.WorkTime.UserId,
      notification.WorkTime.CompanyId, notification.WorkTime.StartLatitude, notification.WorkTime.StartLongitude);
  }

  private void ThrowIfConflictedEvent(WorkTimeCreatedEvent notification)
  {
    // The entry is checked as a single-day event, with Day as both start and end and StartDate and
    // EndDate as the time range.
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
