/*
 * Marks whether a user has read one news item within one broker client. LastRead is null while the
 * item is unread, and only the two methods below change it.
 */
using Domain.Abstractions;

namespace Domain.Broker;

public class BrokerUserInbox : Entity
{
    public string UserId { get; init; } = null!;
    public ApplicationUser User { get; init; } = null!;
    public Guid ClientId { get; init; }
    public BrokerClient Client { get; init; } = null!;
    public int BrokerNewsId { get; init; }
    public BrokerNews BrokerNews { get; init; } = null!;
    public DateTime? LastRead { get; private set; }

    public void MarkAsRead()
    {
        // Stores local time rather than UTC, so any comparison must use the same clock.
        LastRead = DateTime.Now;
    }
    public void MarkAsUnread()
    {
        LastRead = null;
    }
}
