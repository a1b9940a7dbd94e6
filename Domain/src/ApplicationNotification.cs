/*
 * Notification setting for an application, defined by source, provider, action, target and stored
 * content. GetContent turns the stored content into a final message. For email, it first wraps the
 * title, subtitle and body in a template. It then replaces the name, owner, substantiation and
 * date placeholders with values from the user application.
 */
using Domain.Abstractions;
using Domain.Enums;
using Domain.Helpers;
using System.Net;

namespace Domain;

public class ApplicationNotification : BaseAuditableEntity
{
    public ApplicationNotificationSource Source { get; set; }
    public NotificationProvider Provider { get; set; }
    public ApplicationNotificationAction Action { get; set; }
    public int? ApplicationId { get; set; }
    public Application Application { get; set; }
    public int? ContentId { get; set; }
    public NotificationContent Content { get; set; }
    public ApplicationNotificationTarget Target { get; set; }

    /// <summary>
    /// Content and userApplication are dereferenced without checks, so both must be set before
    /// calling.
    /// </summary>
    public string GetContent(string logoLink, string applicationName, string ownerDisplayName, UserApplication userApplication)
    {
        var content = Content.Content;

        // For email, the template output replaces the raw content; missing logo, title, subtitle
        // or body become empty strings.
        if(Provider == NotificationProvider.Email)
        {
            content = EmailTemplate.DelegationEmailTemplate
            .Replace("APP_LOGO", logoLink ?? string.Empty)
            .Replace("APP_TITLE", Content.Title ?? string.Empty)
            .Replace("APP_SUBTITLE", Content.SubTitle ?? string.Empty)
            .Replace("APP_CONTENT", Content.Content ?? string.Empty);
        }

        content = content.Replace("APPLICATION_NAME", applicationName);
        // Owner name and substantiation are HTML-encoded before insertion, so "A & B" becomes "A
        // &amp; B".
        content = content.Replace("APPLICATION_OWNER", WebUtility.HtmlEncode(ownerDisplayName));
        content = content.Replace("APPLICATION_SUBSTANTIATION", WebUtility.HtmlEncode(userApplication.Substantiation));
        
        string dates = $"{userApplication.StartDate:yyyy-MM-dd} - {userApplication.EndDate:yyyy-MM-dd}";

        if (userApplication.HasTime())
        {
            dates = $"{dates} {userApplication.GetStartTimeString()} - {userApplication.GetEndTimeString()}";

            var workTime = userApplication.GetWorkTime() ?? TimeSpan.Zero;
            // Hours come from TotalHours cast to int, so spans over a day keep counting: 26 h 5
            // min prints "26:05". A null work time prints "00:00".
            dates = $"{dates} ({(int)workTime.TotalHours:00}:{workTime.Minutes:00} godz.)";
        }

        // The nowrap div keeps the date range on a single line.
        content = content.Replace("APPLICATION_DATES", $@"<div style=""white-space: nowrap"">{dates}</div>");

        return content;
    }
}
