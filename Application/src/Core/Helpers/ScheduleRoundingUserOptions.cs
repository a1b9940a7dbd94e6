/*
 * Resolves the rounding options that apply to one user on one day. Each range row holds either a
 * step value or a rounding type text. Rows are filtered by user and date, then grouped by Guid and
 * date range, and each group that has a parsable step and a recognised type becomes one option.
 */
using Domain.WorkTimes;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Application.Core.Helpers;

public class ScheduleRoundingUserOptions
{
    public int Step { get; set; }
    public WorkTimeRounding Type { get; set; }
}

public class ScheduleRoundingUserOptionsRange
{
    public Guid Guid { get; set; }
    public string Value { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public string UserId { get; set; }
    /// <summary>
    /// Marks what Value holds: true means the numeric step, false means the rounding type text.
    /// </summary>
    public bool Step { get; set; }

    public static List<ScheduleRoundingUserOptions> GetUserRoundingOptions(DateTime dateTime, string userId, List<ScheduleRoundingUserOptionsRange> rangeOptions)
    {
        // The time of day is dropped, so a range ending on day 10 still applies at 15:00 on day
        // 10.
        dateTime = dateTime.Date;

        if (rangeOptions == null) return [];

        // A row applies when its start is null or on or before the day, and its end is null or on
        // or after the day; a row with neither date set always applies.
        var userOptions = rangeOptions
                                    .Where(c => c.UserId == userId)
                                    .Where(c => (c.EndDate == null && (c.StartDate == null || c.StartDate <= dateTime)) || ((c.StartDate <= dateTime || c.StartDate == null) && c.EndDate >= dateTime))
                                    .ToList();

        var roundingOptions = new List<ScheduleRoundingUserOptions>();

        foreach (var key in userOptions
                                .Select(c => c.Guid)
                                .Distinct()
                                .ToList())
        {
            // Rows that share a Guid but differ in start or end date form separate groups, and
            // each group can yield its own option.
            foreach (var renge in userOptions
                                    .Where(c => c.Guid == key)
                                    .ToList()
                                    .GroupBy(c => new { c.StartDate, c.EndDate }))
            {
                // Only the first step row and the first type row in a group are used; any later
                // duplicates are ignored.
                var stepValue = renge.FirstOrDefault(c => c.Step)?.Value;
                var typeValue = renge.FirstOrDefault(c => !c.Step)?.Value;

                // A group is skipped silently if either value is blank, the step is not an
                // integer, or the type maps to None. For example, step "15" with "zaokrąglaj do
                // przodu" gives Step 15 with RoundForward.
                if (!string.IsNullOrWhiteSpace(stepValue) && !string.IsNullOrWhiteSpace(typeValue))
                {
                    if (int.TryParse(stepValue, out var step))
                    {
                        var typeMapped = ScheduleRoundingTypeMapper.MapRoundingType(typeValue);

                        if (typeMapped != WorkTimeRounding.None)
                        {
                            roundingOptions.Add(new ScheduleRoundingUserOptions
                            {
                                Step = step,
                                Type = typeMapped
                            });
                        }
                    }
                }
            }
        }

        return roundingOptions;
    }
}
