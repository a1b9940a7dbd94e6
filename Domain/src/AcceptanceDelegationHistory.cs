using Domain.Enums;
using Domain.UserApplications;

namespace Domain;

/// <summary>
/// One step of a delegation's approval history.
/// </summary>
public class AcceptanceDelegationHistory : AcceptanceHistoryModel
{
    public int DelegationId { get; set; }
    public Delegation Delegation { get; set; }

    public DelegationStatus Status { get; set; }
}
