/*
 * Holds the flat fields of one application and derives report values from them. The delegation
 * helpers read the optional DelegationBrief and its trips and give null when there is no
 * delegation, while the date helpers work from StartDate and EndDate.
 */
using Domain;
using Domain.Enums;

namespace Application.CaApplication.Reports.Queries.GetReportData;

/// <summary>
/// One user application as the report reads it; the delegation part is filled only when the
/// report has delegation columns.
/// </summary>
public class GetReportDataUserApplicationBrief
{
    public int Id { get; set; }
    public string UserId { get; set; }
    public string Name { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public DateTime CreatedDate { get; set; }
    public int? WorkDays { get; set; }
    public int? CalendarDays { get; set; }
    public double? TimeTotalHours { get; set; }
    public GetReportDataDelegationBrief? DelegationBrief { get; set; }
    public string? DelegationDestination { get; set; }
    public string? DelegationGoal { get; set; }
    public string? DelegationReason { get; set; }
    public string? DelegationTypeOfTransport { get; set; }
    public string? Acceptance { get; set; }
    public ApplicationStatus Status { get; set; }
    public DateTime? StartTime { get; set; }
    public DateTime? EndTime { get; set; }
    public string? Justification { get; set; }

    /// <summary>
    /// Empty when there is no delegation or it has no trips, so the sums below never meet null.
    /// </summary>
    private IEnumerable<GetReportDataUserApplicationTripBrief> Trips =>
        DelegationBrief?.Trips ?? Enumerable.Empty<GetReportDataUserApplicationTripBrief>();

    /// <summary>
    /// A null id, or one no trip has, gives null.
    /// </summary>
    public GetReportDataUserApplicationTripBrief? GetDelegationTrip(int? tripId) =>
        tripId == null ? null : Trips.FirstOrDefault(t => t.Id == tripId);

    public string? GetDelegationNumber()
    {
        // Needs both a number and a year; the month may be null and is passed on as it is.
        if (DelegationBrief?.DelegationNumber == null || DelegationBrief.DelegationYear == null)
            return null;

        return Delegation.GetDelegationNumber(DelegationBrief.DelegationFormatNumber,
            DelegationBrief.DelegationNumber.Value, DelegationBrief.DelegationYear.Value, DelegationBrief.DelegationMonth);
    }

    public decimal? GetDelegationTripTotalCost(int? tripId) => GetDelegationTrip(tripId)?.GetTotalCost();

    /// <summary>
    /// A delegation without trips sums to 0; only a missing delegation gives null.
    /// </summary>
    public int? GetDelegationKmCarSmaller() => DelegationBrief == null ? null : Trips.Sum(t => t.DelegationKmCarSmaller);

    public int? GetDelegationKmCarBigger() => DelegationBrief == null ? null : Trips.Sum(t => t.DelegationKmCarBigger);

    public int? GetDelegationKmMotorcycle() => DelegationBrief == null ? null : Trips.Sum(t => t.DelegationKmMotorcycle);

    public int? GetDelegationKmMoped() => DelegationBrief == null ? null : Trips.Sum(t => t.DelegationKmMoped);

    /// <summary>
    /// The kilometres of one trip, or of all trips when no trip is named.
    /// </summary>
    public int? GetDelegationKmSum(int? tripId = null)
    {
        if (DelegationBrief == null)
            return null;

        // A named trip that does not exist gives null, while no name sums all trips.
        return tripId.HasValue ? GetDelegationTrip(tripId)?.GetKmSum() : Trips.Sum(t => t.GetKmSum());
    }

    public int GetMonth() => StartDate.Month;

    /// <summary>
    /// Month 5 gives (5 - 1) / 3 + 1 = 2, the second quarter.
    /// </summary>
    public int GetQuarter() => (StartDate.Month - 1) / 3 + 1;

    /// <summary>
    /// Calendar days from start to end, both counted.
    /// </summary>
    public int GetDays() => (EndDate.Date - StartDate.Date).Days + 1;

    /// <summary>
    /// Null when the application has no start time.
    /// </summary>
    public string? GetStartTimeOnly() => StartTime?.ToString("HH:mm");

    public string? GetEndTimeOnly() => EndTime?.ToString("HH:mm");
}
