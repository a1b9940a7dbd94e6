namespace ePracownik.Messages;

/// <summary>
/// Marks a message body that the outbox hands to the broker.
/// </summary>
public interface IPayload
{
}
