/*
 * Delegation number formats with explicit values 0 and 1.
 */
namespace Domain.Enums;

public enum DelegationFormatNumber
{
    NRYYYY = 0,
    NRMMYYYY = 1,
}
