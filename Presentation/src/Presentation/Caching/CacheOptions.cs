namespace Presentation.Caching;

/// <summary>
/// Expiration and tags of a cached entry.
/// </summary>
public sealed class CacheOptions
{
    public TimeSpan? Sliding { get; private set; }
    public DateTimeOffset? Absolute { get; private set; }
    public IReadOnlyCollection<string> TagNames { get; private set; } = [];

    /// <summary>
    /// Drops the entry when it has not been read for the given number of minutes.
    /// </summary>
    public CacheOptions SlidingExpiration(int minutes)
    {
        Sliding = TimeSpan.FromMinutes(minutes);
        return this;
    }

    /// <summary>
    /// Drops the entry at the next given time of day, or after the given number of minutes if
    /// that comes first.
    /// </summary>
    public CacheOptions AbsoluteExpiration(TimeSpan timeOfDay, int maxMinutes)
    {
        var now = DateTimeOffset.Now;
        var atTime = new DateTimeOffset(now.Date, now.Offset).Add(timeOfDay);
        if (atTime <= now)
            atTime = atTime.AddDays(1);
        var afterMinutes = now.AddMinutes(maxMinutes);
        Absolute = atTime < afterMinutes ? atTime : afterMinutes;
        return this;
    }

    public CacheOptions Tags(string[] tags)
    {
        TagNames = tags;
        return this;
    }
}
