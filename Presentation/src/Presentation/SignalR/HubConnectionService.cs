using Application.Core.Models;
using Application.Signalr;
using Microsoft.AspNetCore.SignalR;

namespace Presentation.SignalR;

/// <summary>
/// Serwis zarządzający połączeniami Hubu
/// </summary>
public class HubConnectionService : IHubConnectionService, IAppHub
{
    private readonly IHubContext<AppHub> _hubContext;
    private List<HubConnection>? _connections;
    private readonly object _connectionsLock = new();

    /// <summary>
    /// Inicjalizuje nową instancję klasy <see cref="HubConnectionService"/>
    /// </summary>
    /// <param name="hubContext">Kontekst Hubu</param>
    public HubConnectionService(IHubContext<AppHub> hubContext)
    {
        _hubContext = hubContext;
        _connections = new List<HubConnection>();
    }

    public void RemoveByUserId(string userId)
    {
        // Builds a new list instead of removing in place, so a sequence already being enumerated
        // keeps the old list. Matches on UserIdentifier across all companies.
        lock (_connectionsLock)
        {
            _connections = _connections!.Where(c => c.UserIdentifier != userId).ToList();
        }
    }

    /// <summary>
    /// Pobiera listę wszystkich połączeń
    /// </summary>
    public List<HubConnection> GetConnections()
    {
        lock (_connectionsLock)
        {
            if (_connections == null) _connections = new List<HubConnection>();
            // Returns a copy with null entries dropped, so callers can change the result without
            // touching the stored list.
            return _connections.Where(c => c != null).ToList();
        }
    }

    /// <summary>
    /// Pobiera listę ConnectionId dla określonego użytkownika
    /// </summary>
    public IEnumerable<string> GetConnectionsByUserId(string userId)
    {
        // Deferred: the filter and the snapshot run only when the caller enumerates the result.
        var connections = GetConnections()
            .Where(c => c.UserIdentifier == userId);

        foreach (var item in connections)
        {
            yield return item.ConnectionId;
        }
    }

    /// <summary>
    /// Pobiera listę połączeń dla określonej firmy
    /// </summary>
    public IEnumerable<HubConnection> GetConnections(string companyId)
    {
        var connections = GetConnections()
            .Where(c => c.Claims.Any(cl => cl.Type == "companyId" && cl.Value == companyId));

        foreach (var item in connections)
        {
            yield return item;
        }
    }

    /// <summary>
    /// Pobiera listę ConnectionId dla określonej firmy
    /// </summary>
    public IEnumerable<string> GetConnectionIds(string companyId)
    {
        var connections = GetConnections()
            .Where(c => c.Claims.Any(cl => cl.Type == "companyId" && cl.Value == companyId));

        foreach (var item in connections)
        {
            yield return item.ConnectionId;
        }
    }

    /// <summary>
    /// Pobiera listę ConnectionId dla określonej firmy i pracownika
    /// </summary>
    public IEnumerable<string> GetConnectionIdsByUserId(string companyId, string userId)
    {
        // Both claims must be on the same connection. The user match here uses the "id" claim, not
        // UserIdentifier.
        var connections = GetConnections()
            .Where(c => c.Claims.Any(cl => cl.Type == "companyId" && cl.Value == companyId) &&
                        c.Claims.Any(cl => cl.Type == "id" && cl.Value == userId));

        foreach (var item in connections)
        {
            yield return item.ConnectionId;
        }
    }

    public IEnumerable<HubConnection> GetAllConnectionsByUserId(string companyId, string userId)
    {
        return GetConnections(companyId).Where(c => c.Claims.Any(cl => cl.Type == "id" && cl.Value == userId));
    }

    /// <summary>
    /// Dodaje połączenie
    /// </summary>
    public void AddConnection(HubConnection hubConnection)
    {
        lock (_connectionsLock)
        {
            if (_connections == null) _connections = new();
            _connections.Add(hubConnection);
        }
    }

    /// <summary>
    /// Pobiera połączenie po connectionId
    /// </summary>
    public HubConnection? GetConnection(string connectionId)
    {
        return GetConnections().FirstOrDefault(c => c.ConnectionId == connectionId);
    }

    /// <summary>
    /// Usuwa połączenie oraz połączenia które powstały wcześniej niż 2 dni temu tak dla pewności
    /// </summary>
    public void RemoveConnection(HubConnection connection)
    {
        lock (_connectionsLock)
        {
            if (_connections == null) _connections = new();
            var dateNow = DateTime.Now;
            // Entries older than two full days are purged. One opened 3 days ago (TotalDays 3) goes,
            // one opened 47 hours ago stays. Iteration runs over a copy, so removing from the stored
            // list is allowed.
            foreach (var staleConnection in GetConnections().Where(c => (dateNow - c.DateTime).TotalDays > 2).ToList())
            {
                _connections.Remove(staleConnection);
            }

            // Removal relies on HubConnection equality. If the entry was already purged as stale, this
            // does nothing.
            _connections.Remove(connection);
        }
    }

    public IHubClients Clients => _hubContext.Clients;

    public IGroupManager Groups => _hubContext.Groups;
}
