/*
 * Advance payment states, None at 0 through Settled at 5.
 */
namespace Domain.Enums;

public enum UserApplicationDelegationAdvancePaymentStatus
{
    None,
    New,
    Rejected,
    Accepted,
    Canceled,
    Settled,
}
