/*
 * Lists the processing states an inbox message can be in.
 */
namespace Persistence.Messaging.Inbox;

public enum InboxStatus : short
{
    Pending = 0,
    Processing = 1,
    Processed = 2,
    DeadLettered = 3,
}
