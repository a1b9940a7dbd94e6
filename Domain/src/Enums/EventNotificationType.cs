/*
 * Event notification kinds with explicit values 0–3.
 */
namespace Domain.Enums;

public enum EventNotificationType
{
    Invitation = 0,
    SyncError = 1,
    SyncSuccess = 2,
    NewDocumentNotification=3
}
