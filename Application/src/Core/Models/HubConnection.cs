/*
 * A live hub connection with its ids, client IP address, creation time, language and claims.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;

namespace Application.Core.Models;

public class HubConnection
{
    public string ConnectionId { get; init; }
    public string CompanyId { get; init; }
    public string UserIdentifier { get; init; }
    public string IpAddress { get; init; }
    public DateTime DateTime { get; init; }
    /// <summary>
    /// Starts as "pl" and, unlike the other properties, can be changed after construction.
    /// </summary>
    public string Language { get; set; } = "pl";
    public List<Claim> Claims { get; init; } = new();

    public HubConnection(string connectionId, string companyId, string userId, IEnumerable<Claim> claims,
        string ipAddress)
    {
        ConnectionId = connectionId;
        CompanyId = companyId;
        UserIdentifier = userId;
        // Local server time at the moment the object is built.
        DateTime = DateTime.Now;
        IpAddress = ipAddress;
        // Claims already holds an empty list from its initialiser, so the given claims are
        // appended to it; a null sequence makes AddRange throw ArgumentNullException.
        Claims.AddRange(claims);
    }
}
