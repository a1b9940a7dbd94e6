/*
 * Positional record holding a registration flag, nullable client and node ids, and optional error
 * text.
 */
namespace Application.CaApplication.Broker;

public record BrokerRegisterResponse( bool Registered, Guid? ClientId, Guid? NodeId, string? Error );
