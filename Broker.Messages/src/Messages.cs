/*
 * Defines payload types that implement IPayload. They cover adding a news item with its page
 * content, email text and publish window, removing a news item by id, a ping with no data, and
 * reporting an error response keyed by a Guid.
 */
using System;

namespace Broker.Messages;

public record BrokerNewsAddPayload : IPayload
{
    public record BrokerNewsMessage
    {
        public string Title { get; init; } = string.Empty;
        public string UniqueShortcut { get; init; } = string.Empty;
        public string HtmlContent { get; init; } = string.Empty;
        public string EmailSubject { get; init; } = string.Empty;
        public string EmailContent { get; init; } = string.Empty;
        public DateTime PublishDate { get; init; }
        public DateTime EndPublishDate { get; init; }
        public int NewsId { get; init; }
    }
    /// <summary>
    /// Message starts as an empty message instead of null, so its string fields read as empty until
    /// set.
    /// </summary>
    public BrokerNewsMessage Message { get; init; } = new BrokerNewsMessage();
}

/// <summary>
/// As a positional record, two remove payloads compare equal when their NewsId values match.
/// </summary>
public sealed record BrokerNewsRemovePayload(int NewsId) : IPayload
{
}

public class PingPayload() : IPayload;

public sealed class ReportErrorResponsePayload : IPayload
{
    public Guid Id { get; set; }
    public string ErrorResponse { get; set; } = string.Empty;
}
