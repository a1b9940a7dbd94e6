/*
 * A flat row for one export history entry: exported hours, creation time, and start and end dates.
 */
namespace Application.Core.Solid.NightHours;

public class NightHourExportHistoryDxModel
{
    public int Id { get; set; }
    public double ExportedHours { get; set; }
    public DateTime CreatedDate { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}
