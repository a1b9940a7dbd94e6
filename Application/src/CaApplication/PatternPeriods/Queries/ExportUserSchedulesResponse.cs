namespace Application.CaApplication.PatternPeriods.Queries;

/// <summary>
/// The schedule of one employee, named by the employee's id in the other system.
/// </summary>
public sealed record ExportUserSchedulesResponse(int EmployeeId, List<ExportUserSchedulesSchedule> Schedules);

/// <summary>
/// One scheduled day: the day's name, the date as yyyy-MM-dd, start and end times, the scheduled
/// work hours and whether it is a day off.
/// </summary>
public sealed record ExportUserSchedulesSchedule(string DayName, string Date, TimeSpan? Start, TimeSpan? End, TimeSpan WorkHours, bool IsDayOff);
