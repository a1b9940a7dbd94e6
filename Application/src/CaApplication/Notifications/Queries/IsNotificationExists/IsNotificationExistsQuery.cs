/*
 * Asks whether a notification exists for the given user, optional company, module, provider and
 * content, answering true or false.
 */
using Domain.Enums;
using MediatR;

namespace Application.CaApplication.Notifications.Queries.IsNotificationExists;

public class IsNotificationExistsQuery : IRequest<bool>
{
    public string UserId { get; set; }
    public Guid? CompanyId { get; set; }
    public NotificationModule Module { get; set; }
    public NotificationProvider Provider { get; set; }
    public string Content { get; set; }
}
