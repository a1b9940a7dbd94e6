/*
 * Defines a flat view of an inbox message and a Mapperly mapper that builds it from a
 * BrokerUserInbox. The message fields come from the source's nested BrokerNews, and Url and Origin
 * are not mapped, so they keep their defaults.
 */
using Domain;
using Domain.Broker;
using Riok.Mapperly.Abstractions;

namespace Application.Controllers.ViewModels;

public class InboxMessageView
{
    public int Id { get; set; }
    /// <summary>
    /// The text fields default to empty strings, so an instance built without them has no null
    /// texts; UniqueShortcut has no default.
    /// </summary>
    public string Title { get; set; } = string.Empty;
    public string HtmlContent { get; set; } = string.Empty;
    public string EmailSubject { get; set; } = string.Empty;
    public string EmailContent { get; set; } = string.Empty;
    public string Url { get; set; } = string.Empty;
    public InboxMessageOrigin Origin { get; set; }
    public DateTime? LastRead { get; set; }
    public string UniqueShortcut { get; set; }
}

[Mapper]
public static partial class InboxMessageViewMapper
{
    /// <summary>
    /// Each MapProperty reads a field from the source's BrokerNews. Any other target member that is
    /// not ignored is matched by name on BrokerUserInbox.
    /// </summary>
    [MapProperty("BrokerNews.Id", nameof(InboxMessageView.Id))]
    [MapProperty("BrokerNews.UniqueShortcut", nameof(InboxMessageView.UniqueShortcut))]
    [MapProperty("BrokerNews.Title", nameof(InboxMessageView.Title))]
    [MapProperty("BrokerNews.HtmlContent", nameof(InboxMessageView.HtmlContent))]
    [MapProperty("BrokerNews.EmailSubject", nameof(InboxMessageView.EmailSubject))]
    [MapProperty("BrokerNews.EmailContent", nameof(InboxMessageView.EmailContent))]
    [MapperIgnoreTarget(nameof(InboxMessageView.Url))]
    [MapperIgnoreTarget(nameof(InboxMessageView.Origin))]
    public static partial InboxMessageView ToInboxMessageView(this BrokerUserInbox source);

    /// <summary>
    /// Mapperly generates this as a queryable projection, so the mapping becomes part of the query
    /// rather than running on loaded objects.
    /// </summary>
    public static partial IQueryable<InboxMessageView> ProjectToInboxMessageView(this IQueryable<BrokerUserInbox> query);
}
