namespace Presentation.Caching;

/// <summary>
/// A cache key of a result that depends on what the user may access, so it is kept per user.
/// </summary>
public sealed class UserAccessCacheKey
{
    public CacheKey Key { get; }

    private UserAccessCacheKey(CacheKey key) => Key = key;

    public static explicit operator UserAccessCacheKey(CacheKey key) => new(key);

    public override string ToString() => "user-access:" + Key;
}
