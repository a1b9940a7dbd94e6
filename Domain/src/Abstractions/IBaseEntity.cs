/*
 * Contract for an entity with a read-only integer Id on top of domain events.
 */
namespace Domain.Abstractions
{
    public interface IBaseEntity : IEntity
    {
        int Id { get; }
    }
}
