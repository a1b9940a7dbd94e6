/*
 * A view of a hub connection with id, user, IP address and time, without company, language or
 * claims.
 */
using System;

namespace Application.Core.Models;

public class HubConnectionResource
{
    public string ConnectionId { get; set; }
    public string UserIdentifier { get; set; }
    public string IpAddress { get; set; }
    public DateTime DateTime { get; set; }
}
