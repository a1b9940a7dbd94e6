/*
 * A cached night-hours entry holding totals, user details, ERP status, hours per work time and
 * export history. The constructor starts both lists empty. Delete only sets the ToDelete flag.
 */
using Domain.Common;

namespace Application.Core.Solid.NightHours;

public class NightHourCacheModel
{
    public string Id { get; set; }
    public NightHourCacheModelKey Key { get; set; }
    public TimeSpan NightHoursTotal { get; set; }
    public double NightHoursTotalHours { get; set; }
    public string UserName { get; set; }
    public string Department { get; set; }
    public ErpStatus ErpStatus { get; set; }
    public double ExportedHours { get; set; }
    public List<NightHourWorkTimeCacheModel> WorkTimes { get; set; }
    public List<ExportedNightHoursCacheModel> LastExportedHours { get; set; }
    /// <summary>
    /// The setter is private, so once Delete sets the flag, no code here clears it again.
    /// </summary>
    public bool ToDelete { get; private set; }

    public NightHourCacheModel()
    {
        WorkTimes = new List<NightHourWorkTimeCacheModel>();
        LastExportedHours = new List<ExportedNightHoursCacheModel>();
    }

    public void Delete()
    {
        ToDelete = true;
    }
}
