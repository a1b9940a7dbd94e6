/*
 * Extends IAppHub with a registry of HubConnection entries. Entries are added, removed by
 * connection or by user, and queried by connection id, user id or company id.
 */
using Application.Core.Models;

namespace Application.Signalr;

public interface IHubConnectionService : IAppHub
{
    List<HubConnection> GetConnections();
    IEnumerable<string> GetConnectionsByUserId(string userId);
    IEnumerable<HubConnection> GetConnections(string companyId);
    void AddConnection(HubConnection hubConnection);
    void RemoveConnection(HubConnection connection);
    void RemoveByUserId(string userId);
    /// <summary>
    /// Returns connection id strings rather than HubConnection objects. The user variant also needs
    /// the company id.
    /// </summary>
    public IEnumerable<string> GetConnectionIds(string companyId);
    public IEnumerable<string> GetConnectionIdsByUserId(string companyId, string userId);
    /// <summary>
    /// The nullable return allows for an unknown connection id.
    /// </summary>
    HubConnection? GetConnection(string connectionId);
    IEnumerable<HubConnection> GetAllConnectionsByUserId(string companyId, string userId);
}
