/*
 * Contract for an entity that collects domain events: read them, add one, remove one, or clear
 * them all.
 */
namespace Domain.Abstractions
{
    public interface IEntity
    {
        IReadOnlyCollection<BaseEvent> DomainEvents { get; }

        void AddDomainEvent(BaseEvent domainEvent);

        void RemoveDomainEvent(BaseEvent domainEvent);

        void ClearDomainEvents();
    }
}
