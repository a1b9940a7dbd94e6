/*
 * Installment states, Awaiting at 0 through ExpiredNotPayed at 5.
 */
namespace Domain.Enums;

public enum InstallmentStatus
{
    Awaiting,
    Payed,
    PartiallyPayed,
    Expired,
    NotPayed,
    ExpiredNotPayed
}
