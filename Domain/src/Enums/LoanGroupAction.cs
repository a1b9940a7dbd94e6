/*
 * Group loan actions, Accept at 0 through Cancel at 4.
 */
namespace Domain.Enums;

public enum LoanGroupAction
{
    Accept,
    Reject,
    ToDecision,
    Payout,
    Cancel,
}
