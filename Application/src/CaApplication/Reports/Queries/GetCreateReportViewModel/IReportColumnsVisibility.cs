namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel;

/// <summary>
/// A report's column visibility settings: one bool property per column, true where it is hidden.
/// </summary>
public interface IReportColumnsVisibility
{
}
