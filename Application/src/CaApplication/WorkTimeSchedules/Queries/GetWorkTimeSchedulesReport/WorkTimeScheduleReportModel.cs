/*
 * Holds the work time schedule report. It has column definitions, hidden-column settings, and rows
 * per user and day whose values are strings keyed by column. Per-column time totals are computed
 * from those rows on demand, and string values that do not convert to a TimeSpan are left out.
 */
using Application.CaApplication.Reports.Queries.GetCreateReportViewModel;
using Domain.Helpers;

namespace Application.CaApplication.WorkTimeSchedules.Queries.GetWorkTimeSchedulesReport;

public class WorkTimeScheduleReportModel
{
    public IReportColumnsVisibility HiddenColumns { get; set; }
    public ICollection<WorkTimeScheduleReportColumn> Columns { get; set; } = new List<WorkTimeScheduleReportColumn>();
    public ICollection<WorkTimeScheduleReportUserData> Data { get; set; } = new List<WorkTimeScheduleReportUserData>();
    /// <summary>
    /// This is an iterator behind a property, so every enumeration rescans Data and reflects its
    /// current contents.
    /// </summary>
    public IEnumerable<WorkTimeScheduleReportVerticalSummary> VerticalSummaries => CalculateVerticalSummaries();

    private IEnumerable<WorkTimeScheduleReportVerticalSummary> CalculateVerticalSummaries()
    {
        var sumByField = Data
            .SelectMany(x => x.ColumnData)
            .Where(x => x.Value.TryToTimeSpan() != null)
            .GroupBy(x => x.Key, x => x.Value.ToTimeSpan());

        foreach (var item in sumByField)
        {
            // For example, values of 1h30m and 2h15m under one key sum to 3h45m, which gives
            // Minutes = 225.
            var sum = item.Aggregate(TimeSpan.Zero, (acc, next) => acc + next);

            yield return new WorkTimeScheduleReportVerticalSummary()
            {
                Column = item.Key,
                Time = sum.ToShortTime(),
                Minutes = sum.TotalMinutes
            };
        }
    }
}

public class WorkTimeScheduleReportUserData
{
    public string UserId { get; set; }
    public string EmployeeId { get; set; }
    public string UserDisplayName { get; set; }
    public string UserDepartment { get; set; }
    public string WorkTime { get; set; }
    public string WorkTimeTotal { get; set; }
    public Domain.Common.UnixTimestamp Day { get; set; }
    public ICollection<WorkTimeScheduleReportUserHrColumnData> ColumnData { get; set; }

    public WorkTimeScheduleReportUserData()
    {
        // Starting with an empty list lets the SelectMany in the summary calculation run over rows
        // that have no column data yet.
        ColumnData = new List<WorkTimeScheduleReportUserHrColumnData>();
    }
}

public class WorkTimeScheduleReportVerticalSummary
{
    public string Column { get; init; }
    public string Time { get; init; }
    public double Minutes { get; init; }
}

public class WorkTimeScheduleReportUserHrColumnData
{
    public string Key { get; set; }
    public string Value { get; set; }
    public Domain.Hr.ComponentValueType ValueType { get; set; }
}
