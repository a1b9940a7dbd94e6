/*
 * Domain event carrying a broker news item's integer id, fixed by the constructor and exposed
 * read-only through BrokerNewsId.
 */
using Domain.Abstractions;


namespace Domain.Broker
{ 
    public sealed class BrokerNewsRemovedDomainEvent: BaseEvent
    {
        private int _brokerNewsId;
        public BrokerNewsRemovedDomainEvent(int brokerNewsId)
        {
            _brokerNewsId = brokerNewsId;
        }
        public int BrokerNewsId { get => _brokerNewsId; }
    }
}
