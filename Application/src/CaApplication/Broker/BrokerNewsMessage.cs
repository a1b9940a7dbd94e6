/*
 * Carries a news item's titles, shortcut, HTML and email texts, publication window and numeric id
 * as values that can only be set at creation.
 */
namespace Application.CaApplication.Broker;

public class BrokerNewsMessage
{
    public string? Title { get; init; }
    public string? UniqueShortcut { get; init; }
    public string? HtmlContent { get; init; }
    public string? EmailSubject { get; init; }
    public string? EmailContent { get; init; }

    public DateTime PublishDate { get; init; }
    public DateTime EndPublishDate { get; init; }

    public int NewsId { get; init; }
}
