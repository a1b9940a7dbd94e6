/*
 * Records one night-hours export: hours exported, the covered date range, the related work time id
 * and the creation time.
 */
namespace Application.Core.Solid.NightHours;

public class ExportedNightHoursCacheModel

{
    public int Id { get; set; }

    public double ExportedHours { get; set; }

    public DateTime ExportedDateStart { get; set; }

    public DateTime ExportedDateEnd { get; set; }

    public int WorkTimeId { get; set; }
    public DateTime CreatedDate { get; set; }
}
