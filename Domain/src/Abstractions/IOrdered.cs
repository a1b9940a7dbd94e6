/*
 * Contract for items with a readable Id and a write-only Order, so callers can set positions.
 */
namespace Domain.Abstractions
{
    public interface IOrdered
    {
        int Id { get; }
        short Order { set; }
    }
}
