using Domain.Abstractions;

namespace Domain.WorkTimes;

public class WorkTimeRemovedExportEvent : BaseEvent
{
    /// <summary>
    /// Identifies the ERP record by employee and date, not by the WorkTime id.
    /// </summary>
    public DateTime Date { get; set; }
    public DateTime LastModified { get; set; }
    public int EmployeeId { get; set; }
    /// <summary>
    /// Whether the processed work time to export
    /// was retrieved from the database instead of just the request.
    /// </summary>
    public bool IsFromDb { get; set; }

    /// <summary>
    /// IsFromDb marks an event replayed from the stored deleted work times.
    /// </summary>
    public WorkTimeRemovedExportEvent(int employeeId, DateTime lastModified, DateTime date, bool isFromDb = false)
    {
        EmployeeId = employeeId;
        LastModified = lastModified;
        Date = date;
        IsFromDb = isFromDb;
    }
}
