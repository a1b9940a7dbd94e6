/*
 * Plain data shape for one notification: its id, source, provider, action and target enum values,
 * and its title, subtitle and content text. ApplicationId is nullable, so a brief need not name an
 * application.
 */
using Domain.Enums;

namespace Application.CaApplication.ApplicationNotifications.Queries.GetApplicationNotificationById;

public class ApplicationNotificationBrief
{
    public int? ApplicationId { get; set; }
    public int Id { get; set; }
    public ApplicationNotificationSource Source { get; set; }
    public NotificationProvider Provider { get; set; }
    public ApplicationNotificationAction Action { get; set; }
    public ApplicationNotificationTarget Target { get; set; }
    public string Title { get; set; }
    public string SubTitle { get; set; }
    public string Content { get; set; }
}
