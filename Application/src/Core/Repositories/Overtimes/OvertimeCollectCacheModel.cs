/*
 * Holds one cached record of collected overtime (the source and destination entries, the user
 * application, and the days, work hours and holiday hours taken) and builds the Polish tooltip
 * text shown for it. The two hour amounts are read as milliseconds through
 * TimeSpan.FromMilliseconds and formatted with ToShortTime. GetDestinationTooltip describes the
 * source day, and GetCollectTooltip describes the destination day.
 */
using System;
using Domain.Helpers;

namespace Application.Core.Repositories.Overtimes;

public class OvertimeCollectCacheModel
{
    public int Id { get; set; }
    public int SourceId { get; set; }
    public int DestinationId { get; set; }
    public int UserApplicationId { get; set; }
    public int DaysCollected { get; set; }
    public double WorkHoursCollected { get; set; }
    public double HolidayHoursCollected { get; set; }

    public DateTime DestinationDay { get; set; }
    public DateTime SourceDay { get; set; }

    /// <summary>
    /// Work hours win over holiday hours, so a record with both positive shows only the work time.
    /// Zero or negative amounts in both give an empty string.
    /// </summary>
    private string GetShortTime()
    {
        if (WorkHoursCollected > 0)
            return TimeSpan.FromMilliseconds(WorkHoursCollected).ToShortTime();

        if (HolidayHoursCollected > 0)
            return TimeSpan.FromMilliseconds(HolidayHoursCollected).ToShortTime();

        return string.Empty;
    }

    public string GetDestinationTooltip()
    {
        string shortTime = GetShortTime();

        // The space is added only when a time exists, so a record with no hours reads "Odebrano z
        // dnia - …" without a double space.
        if (!string.IsNullOrEmpty(shortTime))
            shortTime += " ";

        string day = SourceDay.ToString("yyyy-MM-dd");
        return "Odebrano " + shortTime + "z dnia - " + day;
    }

    public string GetCollectTooltip()
    {
        string day = DestinationDay.ToString("yyyy-MM-dd");

        // The first positive amount decides the text, checked as work hours, then days, then
        // holiday hours. For example, WorkHoursCollected 0 with DaysCollected 1 and
        // HolidayHoursCollected 3600000 gives the day text, not a time. If none is positive, the
        // result is empty.
        if (WorkHoursCollected > 0)
        {
            string time = TimeSpan.FromMilliseconds(WorkHoursCollected).ToShortTime();
            return $"Odebrano {time} za dni robocze ({day})";
        }
        else if (DaysCollected > 0)
        {
            return "Odebrano dzień (" + day + ")";
        }
        else if (HolidayHoursCollected > 0)
        {
            string time = TimeSpan.FromMilliseconds(HolidayHoursCollected).ToShortTime();
            return $"Odebrano {time} za dni woln ({day})";
        }

        return string.Empty;
    }
}
