/*
 * Work time patterns returned by the ERP, split into periodic patterns and day patterns for
 * employees.
 */
using Domain.Common;

namespace Application.Core.Models;

/// <summary>
/// A response with no patterns still has two empty lists rather than nulls.
/// </summary>
public class ErpWorkTimeModelResponse
{
    /// <summary>
    /// Initialised to an empty list so callers can enumerate or add without a null check.
    /// </summary>
    public List<WorkTimePeriodicPattern> PeriodicPatterns { get; set; } = new();
    public List<WorkTimeDayPattern> DayPatterns { get; set; } = new();
}

/// <summary>
/// A periodic pattern has its own start and finish dates and separate global start and finish
/// dates, plus an offset; day patterns carry neither the global dates nor the offset.
/// </summary>
public class WorkTimePeriodicPattern
{
    public int EmployeeId { get; set; }
    public int PatternId { get; set; }
    public int Priority { get; set; }
    public int Offset { get; set; }
    public int InstanceId { get; set; }
    public DateTime PatternStartDate { get; set; }
    public DateTime PatternFinishDate { get; set; }
    public DateTime GlobalPatternStartDate { get; set; }
    public DateTime GlobalPatternFinishDate { get; set; }
    public UnixTimestamp CreatedTime { get; set; }
}

public class WorkTimeDayPattern
{
    public int EmployeeId { get; set; }
    public int PatternId { get; set; }
    public int Priority { get; set; }
    public int InstanceId { get; set; }
    public DateTime PatternStartDate { get; set; }
    public DateTime PatternFinishDate { get; set; }
    public UnixTimestamp CreatedTime { get; set; }
}
