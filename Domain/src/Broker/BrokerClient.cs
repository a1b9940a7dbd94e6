/*
 * Entity types linking a company's broker client to its recipients and delivered news. A
 * BrokerClient belongs to one company and holds three collections. AdditionalBrokerEmailRecipients
 * and NodeMessage each point back to a client through ClientId, and NodeMessage also ties that
 * client to one BrokerNews item by its integer id.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Abstractions;

namespace Domain.Broker;

public class BrokerClient : Entity
{
    public required Guid CompanyId { get; init; }
    public Company Company { get; init; } = null!;

    public required Guid ClientId { get; init; }
    public required Guid NodeId { get; init; }

    public bool Enabled { get; set; } = true;

    /// <summary>
    /// The collections start as empty lists, so a new client can be added to without null checks.
    /// </summary>
    public ICollection<BrokerUserRecipient> UserRecipients { get; set; } = new List<BrokerUserRecipient>();
    public ICollection<AdditionalBrokerEmailRecipients> AdditionalEmailRecipients { get; set; } = new List<AdditionalBrokerEmailRecipients>();
    public ICollection<NodeMessage> Messages { get; set; } = new List<NodeMessage>();
}

public class AdditionalBrokerEmailRecipients : Entity
{
    public required Guid ClientId { get; init; }
    public BrokerClient Client { get; init; } = null!;

    [MaxLength(256)]
    [EmailAddress(ErrorMessage = "Invalid email address")]
    public required string Email { get; init; }


}

public class NodeMessage : Entity
{
    public required Guid ClientId { get; init; }
    public BrokerClient Client { get; init; } = null!;
    public required int NewsId { get; init; }
    public BrokerNews News { get; init; } = null!;
}
