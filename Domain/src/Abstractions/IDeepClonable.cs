/*
 * Contract for types that produce a deep copy of themselves as T.
 */
namespace Domain.Abstractions
{
    public interface IDeepClonable<T>
    {
        T DeepClone();
    }
}
