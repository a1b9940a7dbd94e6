namespace Broker.Messages;

/// <summary>
/// Marks a message body that the broker carries between nodes.
/// </summary>
public interface IPayload
{
}
