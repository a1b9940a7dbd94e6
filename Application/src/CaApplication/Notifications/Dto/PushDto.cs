/*
 * Immutable records describing a push: the envelope carries device tokens, content and timestamps,
 * while PushMeta holds delivery options and has no field in the envelope.
 */
namespace Application.CaApplication.Notifications.Dto;

public sealed record PushDispatchEnvelope
{
    public Guid PushMessageId { get; init; }
    /// <summary>
    /// Stays 1 unless an object initializer sets it.
    /// </summary>
    public int Version { get; init; } = 1;
    /// <summary>
    /// Required, so every initializer must supply a token list, though it may still be empty.
    /// </summary>
    public required IReadOnlyList<string> Tokens { get; init; }
    public required PushContent Content { get; init; }
    public DateTime CreatedAtUtc { get; init; }
    public DateTime? ExpiresAtUtc { get; init; }
}

public sealed record PushContent
{
    public string? Title { get; init; }
    public string? Body               { get; init; }
    public required string Type       { get; init; }
    public required string Action     { get; init; }
    public string? DeepLink { get; init; }
    /// <summary>
    /// Starts as an empty dictionary, so omitting Data never leaves it null.
    /// </summary>
    public IReadOnlyDictionary<string, string> Data { get; init; } = new Dictionary<string, string>();
}

public sealed record PushMeta
{
    public PushVisibility Visibility { get; init; } = PushVisibility.Visible;
    public PushImportance Importance { get; init; } = PushImportance.Normal;
    public string? CollapseKey { get; init; }
    public string? CorrelationId { get; init; }
    public bool HighPriority { get; init; }
    public bool SilentBackground { get; init; }
}
