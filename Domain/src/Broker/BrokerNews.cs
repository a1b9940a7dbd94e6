/*
 * A news item for broker clients, with web and email versions of its text and a publishing window.
 * Code outside the class can build one only through Create, because the parameterless constructor
 * is private. Create sets every field, including a caller-supplied integer id, and queues a
 * created domain event. Remove queues a removed event and changes no data.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Abstractions;
using Microsoft.EntityFrameworkCore;

namespace Domain.Broker;

[Owned]
public class BrokerNews : BaseEntity
{

    [MaxLength(256)]
    public required string UniqueShortcut { get; set; }

    [MaxLength(256)]
    public string Title { get; set; } = string.Empty;

    [MaxLength(65536)]
    public string HtmlContent { get; set; } = string.Empty;

    [MaxLength(256)]
    public string EmailSubject { get; set; } = string.Empty;

    [MaxLength(65536)]
    public string EmailContent { get; set; } = string.Empty;

    /// <summary>
    /// Nothing checks that PublishDate comes before EndPublishDate; Create stores both exactly as
    /// given.
    /// </summary>
    public DateTime PublishDate { get; set; }
    public DateTime EndPublishDate { get; set; }

    public ICollection<NodeMessage> Messages { get; set; } = new List<NodeMessage>();

    private BrokerNews() { }

    public void Remove()
    {
        AddDomainEvent(new BrokerNewsRemovedDomainEvent(Id));
    }

    public static BrokerNews Create(int id, string uniqueShortcut, string title, string htmlContent, string emailSubject, string emailContent, DateTime publishDate, DateTime endPublishDate)
    {
        var news = new BrokerNews
        {
            Id = id,
            UniqueShortcut = uniqueShortcut,
            Title = title,
            HtmlContent = htmlContent,
            EmailSubject = emailSubject,
            EmailContent = emailContent,
            PublishDate = publishDate,
            EndPublishDate = endPublishDate
        };

        news.AddDomainEvent(new BrokerNewsCreatedDomainEvent(id));

        return news;
    }
}
