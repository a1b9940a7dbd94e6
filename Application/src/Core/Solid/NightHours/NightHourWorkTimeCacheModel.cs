/*
 * Pairs a work time id with the night hours counted for it.
 */
namespace Application.Core.Solid.NightHours;

public class NightHourWorkTimeCacheModel
{
    public int WorkTimeId { get; set; }

    public double NightHours { get; set; }
}
