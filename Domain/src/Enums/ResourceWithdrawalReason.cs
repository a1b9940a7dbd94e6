/*
 * Withdrawal reasons with explicit values, Depreciation 0 through Disposal 3.
 */
namespace Domain.Enums;

public enum ResourceWithdrawalReason
{
    Depreciation = 0,
    Exchange = 1,
    Sale = 2,
    Disposal = 3
}
