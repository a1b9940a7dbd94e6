/*
 * A flat per-day night-hours row with user, department, ERP status, and total and exported hours.
 */
using Domain.Common;

namespace Application.Core.Solid.NightHours;

public class NightHourDxModel
{
    public string Id { get; set; }
    public DateTime Day { get; set; }
    public string UserId { get; set; }
    public string UserName { get; set; }
    public string Department { get; set; }
    public ErpStatus Status { get; set; }
    public double NightHoursTotalHours { get; set; }
    public double ExportedHours { get; set; }
}
