/*
 * Loan states: Registered is 0 and Accepted is 6.
 */
namespace Domain.Enums;

public enum LoanStatus
{
    Registered,
    Decision,
    Payed,
    Rejected,
    Cancelled,
    Acceptation,
    Accepted
}
