/*
 * Application states with explicit values 0–10. Reordering the members leaves each number
 * unchanged.
 */
namespace Domain.Enums;

public enum ApplicationStatus
{
    Nowy = 0,
    AkceptacjaZastepcy = 1,
    AkceptacjaPrzelozonego = 2,
    Zaakceptowany = 3,
    Anulowany = 4,
    Odrzucony = 5,
    Error = 6,
    PendingCancel = 7,
    WaitingOwner = 8,
    WaitingForAverageDelegation = 9,
    WaitingSendAgain = 10,
}
