/*
 * Posts a deleted work time's date, last-modified date and employee id to a configured endpoint
 * and keeps records in DeletedWorkTimesToExport. IsFromDb marks an event built from such a record:
 * on success that record is removed, on failure its ExportTry is stamped. A fresh event whose post
 * fails is stored as a new record instead. Each branch saves the context itself.
 */
using System.Net.Http;
using Application.Abstractions;
using Application.Core;
using Microsoft.EntityFrameworkCore;
using Domain.WorkTimes;
using Domain.Helpers;
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.WorkTimes.EventHandlers;

public class WorkTimeRemovedExportEventHandler : INotificationHandler<WorkTimeRemovedExportEvent>
{
  private readonly IConfiguration _configuration;
  private readonly ILogger<WorkTimeRemovedExportEvent> _logger;
  private readonly IAppDbContext _context;
  private readonly IHttpClientService _clientService;
  /// <summary>
  /// Configuration key holding the target URL.
  /// </summary>
  private const string SectionKey = "DeleteSynchronizedRcpPath";

  public WorkTimeRemovedExportEventHandler(
    IConfiguration configuration,
    ILogger<WorkTimeRemovedExportEvent> logger,
    IAppDbContext context,
    IHttpClientService clientService
  )
  {
    _configuration = configuration;
    _logger = logger;
    _context = context;
    _clientService = clientService;
  }

  public async Task Handle(WorkTimeRemovedExportEvent notification, CancellationToken cancellationToken)
  {
    // Without this section the handler does nothing, not even storing a record.
    if (!_configuration.GetSection(SectionKey).Exists()) return;

    var url = _configuration.GetValue<string>(SectionKey);

    try
    {
      await _clientService.PostAsync<object>(url,
        new DeletedWorkTimeRequest(notification.Date.ToDateOnly(), notification.LastModified.ToDateOnly(), notification.EmployeeId),
        cancellationToken, HttpMethod.Post, 360, null, false);

      // Only events built from a stored record have one to clear; a fresh event that succeeds
      // leaves no trace.
      if (notification.IsFromDb)
      {
        var deletedWorkTimeToExport = await GetDeletedWorkTimeToExport(notification, cancellationToken);
        if (deletedWorkTimeToExport is not null)
          _context.DeletedWorkTimesToExport.Remove(deletedWorkTimeToExport);

        await _context.SaveChangesAsync(cancellationToken);
      }
    }
    catch (Exception ex)
    {
      _logger.LogError("Error while posting removed rcp. " + ex.Message);

      // A fresh failed event is persisted with its employee, date and last modification.
      if (!notification.IsFromDb)
      {
        _context.DeletedWorkTimesToExport.Add(new DeletedWorkTimeToExport(notification.EmployeeId, notification.Date, notification.LastModified));
        await _context.SaveChangesAsync(cancellationToken);
      }
      else
      {
        var deletedWorkTimeToExport =
          await GetDeletedWorkTimeToExport(notification, cancellationToken);

        // Marks the time of this failed attempt on the stored record.
        deletedWorkTimeToExport!.ExportTry = DateTime.Now;
        await _context.SaveChangesAsync(cancellationToken);
      }
    }
  }

  private async Task<DeletedWorkTimeToExport?> GetDeletedWorkTimeToExport(WorkTimeRemovedExportEvent eventData, CancellationToken cancellationToken)
  {
      // Matches on Date and EmployeeId only, so LastModified plays no part in finding the record,
      // and the first match is used if several exist.
      return await _context.DeletedWorkTimesToExport.FirstOrDefaultAsync(x => x.Date == eventData.Date && x.EmployeeId == eventData.EmployeeId, cancellationToken);
  }

  private record DeletedWorkTimeRequest(DateOnly Date,
    DateOnly LastModified,
    int EmployeeId
    );
}
