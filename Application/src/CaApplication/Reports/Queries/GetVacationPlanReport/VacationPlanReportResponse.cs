using Application.CaApplication.Reports.Queries.GetCreateReportViewModel;

namespace Application.CaApplication.Reports.Queries.GetVacationPlanReport;

/// <summary>
/// The vacation plan report: one row per employee, and which of its columns are hidden.
/// </summary>
public sealed class VacationPlanReportResponse
{
    public List<VacationPlanReportRow> Rows { get; init; } = new();
    public VacationPlanReportColumnsConfig HiddenColumns { get; init; }
}

/// <summary>
/// One employee's vacation entitlement and the days planned in each month of the year; the
/// property names match the columns of <see cref="VacationPlanReportColumnsConfig"/>.
/// </summary>
public sealed class VacationPlanReportRow
{
    public string UserId { get; init; }
    public string DisplayName { get; init; }
    public string Department { get; init; }
    public string ManagerAcceptance { get; init; }
    public double? VacationCurrentYear { get; init; }
    public double? VacationOverdueR1 { get; init; }
    public double? VacationOverdueR2 { get; init; }
    public double? VacationOverdueR3 { get; init; }
    public double? TotalVacationLimit { get; init; }
    public string EmploymentRate { get; init; }
    public double January { get; init; }
    public double February { get; init; }
    public double March { get; init; }
    public double April { get; init; }
    public double May { get; init; }
    public double June { get; init; }
    public double July { get; init; }
    public double August { get; init; }
    public double September { get; init; }
    public double October { get; init; }
    public double November { get; init; }
    public double December { get; init; }
    public double TotalPlannedDays { get; init; }
    public double? RemainingDays { get; init; }
}
