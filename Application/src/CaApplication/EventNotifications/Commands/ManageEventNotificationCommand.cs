/*
 * Carries one notification setting's type, texts, recipient list and enabled flag. The handler
 * fills CompanyId through SetCompany, and company plus type identify the stored row.
 */
using Application.DomainExtensions;
using Domain.Enums;
using MediatR;

namespace Application.CaApplication.EventNotifications.Commands;

public class ManageEventNotificationCommand : IRequest<EventNotificationType>
{
    public EventNotificationType Type { get; init; }
    public string Title { get; init; }
    public string Subject { get; init; }
    public string Content { get; init; }
    public string Emails { get; set; }
    public bool? IsEnabled { get; set; }
    public Guid CompanyId { get; set; }

    public void SetCompany(Guid companyId)
    {
        CompanyId = companyId;
    }

    /// <summary>
    /// The array is passed to FindAsync, which expects values in key order, so keep company first
    /// and type second.
    /// </summary>
    public object[] GetEntityKey()
    {
        return [CompanyId, Type];
    }
}
