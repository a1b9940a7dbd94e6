namespace Domain.WorkTimes;

/// <summary>
/// Represents history of exports of night hources for a specified work time.
/// </summary>
public class WorkTimeExportedNightHours
{
    public int Id { get; set; }
    /// <summary>
    /// Night hours exported.
    /// </summary>
    public double ExportedHours { get; set; }
    /// <summary>
    /// Exported work time start date.
    /// </summary>
    public DateTime ExportedDateStart { get; set; }
    /// <summary>
    /// Exported work time end date.
    /// </summary>
    public DateTime ExportedDateEnd { get; set; }
    /// <summary>
    /// Creation date.
    /// </summary>
    public DateTime CreatedDate { get; set; }
    
    /// <summary>
    /// A WorkTime can have many of these rows, one for each export.
    /// </summary>
    public int WorkTimeId { get; set; }
    /// <summary>
    /// Indicates work time that was exported.
    /// </summary>
    public WorkTime WorkTime { get; set; }
}
