/*
 * Exception for a missing cache key; it keeps the key and names it in the message.
 */
namespace Application.Core.Exceptions;

public class CacheItemNotFoundException<TKey> : Exception
{
    public TKey Key { get; }

    public CacheItemNotFoundException(TKey key) : base($"Cache item not found: {key}")
    {
        Key = key;
    }
}
