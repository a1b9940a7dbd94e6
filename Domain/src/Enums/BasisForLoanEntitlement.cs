/*
 * Loan entitlement bases numbered 0–3 in declaration order.
 */
namespace Domain.Enums;

public enum BasisForLoanEntitlement
{
    Worker,
    Pensioner,
    Annuitant,
    Other
}
