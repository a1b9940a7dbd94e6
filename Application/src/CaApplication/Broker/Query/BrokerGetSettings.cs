/*
 * Defines a query whose answer is a broker enabled flag and a list of user ids.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Broker.Query;

public sealed class BrokerGetSettingsQuery : IQuery<BrokerSettingsResponse>;

public class BrokerSettingsResponse
{
    public bool Enabled { get; set; }
    /// <summary>
    /// Starts as an empty array, so readers get no null unless one is assigned.
    /// </summary>
    public string[] UserIds { get; set; } = [];
}
