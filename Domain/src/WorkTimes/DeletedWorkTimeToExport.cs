using Domain.Abstractions;

namespace Domain.WorkTimes;

/// <summary>
/// When request for creating a work time contains <see cref="WorkTime.EndDate"/> equal to null, the work time will not be
/// exported to the ERP and therefore be removed from the ERP, if it exists there. 
/// This entity is used to keep track of these records which are to be removed from the ERP.
/// </summary>
public class DeletedWorkTimeToExport : BaseEntity
{
    /// <summary>
    /// ExportTry starts as the local time of creation; Date and LastModified come from the caller.
    /// </summary>
    public DeletedWorkTimeToExport(int employeeId, DateTime date, DateTime lastModified) {
        EmployeeId = employeeId;
        Date = date;
        LastModified = lastModified;
        ExportTry = DateTime.Now;
    }
    /// <summary>
    /// Company's employee which identifies internal company's ID.
    /// It can be set to NULL in the database if an employee is permanently deleted.
    /// </summary>
    public int EmployeeId { get; set; }
    /// <summary>
    /// Date and LastModified identify which ERP record is to be removed.
    /// </summary>
    public DateTime Date { get; set; }
    public DateTime LastModified { get; set; }
    /// <summary>
    /// Date of each export try.
    /// </summary>
    public DateTime ExportTry { get; set; }
}
