/*
 * Contract for objects that expose themselves as an Interval of a comparable type T.
 */
namespace Domain.Abstractions
{
    public interface IInterval<T>  where T : IComparable<T>
    {
        public Interval<T> GetInterval();
    }
}
