/*
 * Contract for creating a notification about a user application from its action, source and
 * module; the note and the next acceptance person or role are optional.
 */
using Domain;
using Domain.Enums;

namespace Application.CaApplication.Common.Interfaces;

public interface IApplicationNotificationService
{
    Task CreateNotification(UserApplication userApplication,
        ApplicationNotificationAction action,
        ApplicationNotificationSource source,
        NotificationModule module,
        CancellationToken cancellationToken,
        string note = null,
        string nextAcceptancePersonId = null,
        int? nextAcceptanceRoleId = null);
}
