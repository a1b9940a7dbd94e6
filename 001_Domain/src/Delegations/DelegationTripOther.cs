namespace Domain.Delegations;

/// <summary>
/// Another cost of a delegation leg, optionally paid by card.
/// </summary>
public class DelegationTripOther
{
    public int Id { get; set; }
    public string Name { get; set; }
    public decimal Cost { get; set; }
    public bool CardPay { get; set; }
    public decimal CardPayValue { get; set; }

    public int? DelegationTripId { get; set; }
    public DelegationTrip? DelegationTrip { get; set; }
}
