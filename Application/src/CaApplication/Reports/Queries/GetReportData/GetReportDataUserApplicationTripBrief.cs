/*
 * Holds one delegation trip's distances per vehicle kind and its cost items, and folds each group
 * into a single figure through GetKmSum and GetTotalCost.
 */
namespace Application.CaApplication.Reports.Queries.GetReportData;

/// <summary>
/// One trip of a delegation as the report reads it.
/// </summary>
public class GetReportDataUserApplicationTripBrief
{
    public int Id { get; set; }
    public string? DelegationProject { get; set; }
    public string? DelegationTypeOfTransport { get; set; }
    public int DelegationKmMoped { get; set; }
    public int DelegationKmMotorcycle { get; set; }
    public int DelegationKmCarBigger { get; set; }
    public int DelegationKmCarSmaller { get; set; }
    public decimal TicketPrice { get; set; }
    public decimal LocalTransportExpenses { get; set; }
    public decimal LocalTransportExpensesAbroad { get; set; }
    public decimal AccommodationExpenses { get; set; }
    public decimal AccommodationExpensesAbroad { get; set; }
    public decimal OtherCosts { get; set; }

    /// <summary>
    /// Adds the four vehicle distances as integers, so for example 10 + 0 + 120 + 35 gives 165 km.
    /// </summary>
    public int GetKmSum() => DelegationKmMoped + DelegationKmMotorcycle + DelegationKmCarBigger + DelegationKmCarSmaller;

    /// <summary>
    /// Sums all six decimal cost items as stored, with no rounding and no conversion between
    /// domestic and abroad amounts; for example a ticket of 100.50 plus accommodation abroad of 200
    /// gives 300.50.
    /// </summary>
    public decimal GetTotalCost() => TicketPrice + LocalTransportExpenses + LocalTransportExpensesAbroad +
                                     AccommodationExpenses + AccommodationExpensesAbroad + OtherCosts;
}
