using Domain.Abstractions;

namespace Domain.UserApplicationDelegationAdvancePayments;

/// <summary>
/// An advance payment asked for on a delegation request.
/// </summary>
public class UserApplicationDelegationAdvancePayment : BaseAuditableEntity
{
    public int UserApplicationId { get; set; }
    public UserApplication UserApplication { get; set; }
}
