/*
 * Payload with no members, so an instance carries no data beyond its type.
 */
namespace ePracownik.Messages;

public class PingPayload : IPayload
{
}
