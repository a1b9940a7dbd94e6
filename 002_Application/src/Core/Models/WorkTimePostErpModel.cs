using Domain.Common;

namespace Application.Core.Models;

/// <summary>
/// One employee's schedule sent to the ERP: explicit hours, day patterns and periodic patterns.
/// The ERP answers with the same shape, each line carrying its key, status and error.
/// </summary>
public class WorkTimePostErpModel
{
    public List<WorkTimeHoursPatternErp> Hours { get; set; } = new();
    public List<WorkTimeDayPatternErp> DayPatterns { get; set; } = new();
    public List<WorkTimePeriodicPatternErp> PeriodicPatterns { get; set; } = new();
}

/// <summary>
/// A line of the schedule export; EpGuId maps the ERP's answer back to the assignment sent.
/// </summary>
public abstract class WorkTimePatternErp(string epGuId)
{
    public string EpGuId { get; set; } = epGuId;
    public int EmployeeId { get; set; }
    public int Priority { get; set; }
    public bool Status { get; set; }
    public string? Error { get; set; }
    public int? InstanceId { get; set; }
    public UnixTimestamp CreatedTime { get; set; }
}

public class WorkTimeHoursPatternErp(string epGuId) : WorkTimePatternErp(epGuId)
{
    public DateTime Day { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime FinishTime { get; set; }
    public string WorkTimeType { get; set; }
}

public class WorkTimeDayPatternErp(string epGuId) : WorkTimePatternErp(epGuId)
{
    public int PatternId { get; set; }
    public DateTime PatternStartDate { get; set; }
    public DateTime PatternFinishDate { get; set; }
}

public class WorkTimePeriodicPatternErp(string epGuId) : WorkTimeDayPatternErp(epGuId)
{
    public int Offset { get; set; }
}
