/*
 * Domain event carrying the integer id of a broker news item, read through BrokerNewsId.
 */
using Domain.Abstractions;


namespace Domain.Broker
{
    public class BrokerNewsCreatedDomainEvent: BaseEvent
    {
        private int _id;
        public BrokerNewsCreatedDomainEvent(int id)
        {
            _id = id;
        }
        public int BrokerNewsId { get => _id; }
    }
}
