namespace Domain;

/// <summary>
/// One leg of a delegation.
/// </summary>
public class DelegationTrip
{
    public int Id { get; set; }

    public int DelegationId { get; set; }
    public Delegation Delegation { get; set; }
}
