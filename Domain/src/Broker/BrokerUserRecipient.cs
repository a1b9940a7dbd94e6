/*
 * Links an application user to a broker client as a recipient. Outside code builds one only
 * through Create, which queues a created event carrying both ids.
 */
using Domain.Abstractions;

namespace Domain.Broker;

public class BrokerUserRecipient : Entity
{
    /// <summary>
    /// Private, so every instance built outside the class goes through Create and raises its event.
    /// </summary>
    private BrokerUserRecipient(){}
    public string UserId { get; init; } = null!;
    public ApplicationUser User { get; init; } = null!;
    public Guid ClientId { get; init; }
    public BrokerClient Client { get; init; } = null!;

    public static BrokerUserRecipient Create(string userId, Guid clientId)
    {
        var user = new BrokerUserRecipient()
        {
            UserId = userId,
            ClientId = clientId
        };
        user.AddDomainEvent(new BrokerUserRecipientCreatedDomainEvent()
        {
            UserId = userId,
            ClientId = clientId
        });

        return user;
    }

    /// <summary>
    /// Only raises a removal event, carrying the user and client id.
    /// </summary>
    public void Delete()
    {
        AddDomainEvent(new BrokerUserRecipientRemovedDomainEvent()
        {
            UserId = UserId,
            ClientId = ClientId
        });
    }
}
