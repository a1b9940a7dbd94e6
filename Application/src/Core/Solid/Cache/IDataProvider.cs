/*
 * A generic source that offers all items or an async lookup by named arguments.
 */
namespace Application.Core.Solid.Cache;

public interface IDataProvider<T>
{
    IEnumerable<T> GetAll();
    Task<T> Find(Dictionary<string, object> args);
}
