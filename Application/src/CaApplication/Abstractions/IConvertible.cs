/*
 * Covariant contract for objects that turn themselves into a reference-type T.
 */
namespace Application.CaApplication.Abstractions;

public interface IConvertible<out T> where T : class
{
    T Convert();
}
