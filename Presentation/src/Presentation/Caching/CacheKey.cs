namespace Presentation.Caching;

/// <summary>
/// Key of a cached result: a name, the arguments it was computed from and the user it was
/// computed for.
/// </summary>
public record CacheKey(string Name, object[] Arguments, Guid UserId)
{
    public override string ToString() => $"{Name}:{string.Join(",", Arguments)}:{UserId}";
}
