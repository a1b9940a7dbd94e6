/*
 * Copies the title, subject, content, recipient emails and enabled flag from a manage command onto
 * an existing event notification content.
 */
using Application.CaApplication.EventNotifications.Commands;
using Domain;

namespace Application.DomainExtensions;

public static class EventNotificationContentExtensions
{
    public static void UpdateEventNotification(this EventNotificationContent content,
        ManageEventNotificationCommand command)
    {
        content.Title = command.Title;
        content.Subject = command.Subject;
        content.Content = command.Content;
        content.Emails = command.Emails;
        content.IsEnabled = command.IsEnabled;
    }
}
