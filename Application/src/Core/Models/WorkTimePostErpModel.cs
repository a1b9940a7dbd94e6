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
