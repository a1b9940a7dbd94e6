/*
 * Contract that exposes the current moment and the current date as read-only values.
 */
namespace Domain.Abstractions
{
    public interface IDateTime
    {
        DateTime Now { get; }
        DateTime Today { get; }
    }
}
