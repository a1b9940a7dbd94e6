/*
 * Data holder for an optional date range tied to an HR component and optional parent, application,
 * trip or Guid, plus an HR-value flag.
 */
namespace Application.CaApplication.Reports.Queries.GetReportData;

public class GerReportDataHrComponentDatePair
{
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public int? UserApplicationId { get; set; }
    public int? DelegationTripId { get; set; }
    public Guid? Guid { get; set; }
    public int HrComponentId { get; set; }
    public int? HrComponentParentId { get; set; }
    public bool HasHrValue { get; set; }
}
