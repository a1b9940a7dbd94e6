/*
 * MediatR request that deletes one event notification configuration, identified by company and
 * notification type.
 */
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using MediatR;

namespace Application.CaApplication.EventNotifications.Commands;

public record DeleteEventNotificationConfig(EventNotificationType Type) : IRequest
{
    public Guid CompanyId { get; private set; }

    public void SetCompany(Guid companyId)
    {
        CompanyId = companyId;
    }

    /// <summary>
    /// Key lists company then type, so SetCompany must run first.
    /// </summary>
    public object[] GetEntityKey() => [CompanyId, Type];
}
