/*
 * Carries fourteen boolean flags, one per delegation report column, as a record that implements
 * IReportColumnsVisibility with value-based equality.
 */
namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel
{
    public record DelegationReportColumnsConfig(bool User, bool Status, bool Project, bool Year, bool Month, bool DateFrom, bool DateTo, bool Goal, bool Reason, bool MeansOfCommunication, bool KmTraveled, bool CostPerTraveledKm, bool CostPerKmForPassengerCars, bool ToPay) : IReportColumnsVisibility;
}
