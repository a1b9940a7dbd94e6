/*
 * Opens a follow-up work time for the same user, company, origin and day, starting at the
 * triggering entry's end time with no end, and adds it to the context without saving. Coordinates
 * are copied unchanged and the type is reset to Default.
 */
using Application.Abstractions;
using Domain;
using Domain.WorkTimes;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.WorkTimes.EventHandlers;

public class WorkTimeOnBusinessEntranceEventHandler : INotificationHandler<WorkTimeOnBusinessEntranceEvent>
{
  private readonly ILogger<WorkTimeOnBusinessEntranceEventHandler> _logger;
  private readonly IAppDbContext _context;

  public WorkTimeOnBusinessEntranceEventHandler(ILogger<WorkTimeOnBusinessEntranceEventHandler> logger,
    IAppDbContext context)
  {
    _logger = logger;
    _context = context;
  }

  public Task Handle(WorkTimeOnBusinessEntranceEvent notification, CancellationToken cancellationToken)
  {
    _logger.LogInformation("Domain Event: {DomainEvent}", notification.GetType().Name);
    var wt = notification.WorkTime;
    // StartDate taken from wt.EndDate chains the new entry onto the end of the previous one.
    var newWt = new WorkTime
    {
      UserId = wt.UserId,
      CompanyId = wt.CompanyId,
      Origin = wt.Origin,
      Day = wt.Day,
      TimeType = WorkTimeType.Default,
      StartDate = wt.EndDate,
      EndDate = null,
      StartLatitude = wt.StartLatitude,
      EndLatitude = wt.EndLatitude,
      EndLongitude = wt.EndLongitude,
      StartLongitude = wt.StartLongitude
    };
    _context.WorkTimes.Add(newWt);
    // Attaching WorkTimeCreatedEvent lets the created-event handling run for this entry once the
    // event is dispatched.
    newWt.AddDomainEvent(new WorkTimeCreatedEvent(newWt));
    return Task.CompletedTask;
  }
}
