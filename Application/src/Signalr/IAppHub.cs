/*
 * Exposes SignalR's IHubClients and IGroupManager as read-only properties.
 */
using Microsoft.AspNetCore.SignalR;

namespace Application.Signalr;

public interface IAppHub
{
    IHubClients Clients { get; }
    IGroupManager Groups { get; }
}
