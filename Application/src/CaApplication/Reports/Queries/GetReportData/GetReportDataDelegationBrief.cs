/*
 * Holds one delegation's amounts, identifiers, status and trips as a flat, behaviour-free shape
 * for report data.
 */
using Domain.Abstractions;
using Domain.Enums;

namespace Application.CaApplication.Reports.Queries.GetReportData;
public class GetReportDataDelegationBrief
{
    /// <summary>
    /// The amounts are nullable, so a missing value stays null rather than reading as zero.
    /// </summary>
    public decimal? DelegationDietAmount { get; set; }
    public decimal? DelegationKmCarSmallerAmount { get; set; }
    public decimal? DelegationKmCarBiggerAmount { get; set; }
    public decimal? DelegationKmMotorcycleAmount { get; set; }
    public decimal? DelegationKmMopedAmount { get; set; }
    public decimal? DelegationTotalCost { get; set; }
    public string? DelegationBankAccount { get; set; }
    public int? DelegationYear { get; set; }
    public int? DelegationNumber { get; set; }
    /// <summary>
    /// Not nullable, so an unset status holds the enum's zero value.
    /// </summary>
    public DelegationStatus DelegationStatus { get; set; }
    public int? DelegationMonth { get; set; }
    public DelegationFormatNumber DelegationFormatNumber { get; set; }
    /// <summary>
    /// Starts as an empty list, so a new instance can be iterated without a null check.
    /// </summary>
    public ICollection<GetReportDataUserApplicationTripBrief> Trips { get; set; } = new List<GetReportDataUserApplicationTripBrief>();
}
