/*
 * Tracks a push token registered for a user's device and platform, together with its life cycle. A
 * new token starts active, with creation and last-seen times in UTC. MarkFailure counts failures
 * and keeps the latest error code without deactivating the token. Invalidate deactivates it once,
 * recording the time, reason and error code. ReplaceToken swaps in a new token string and returns
 * the record to an active state with zero failures.
 */
using Domain.Abstractions;

namespace Domain;

public class PushDeviceToken : BaseEntity
{
    public string UserId { get; private set; } = null!;
    public ApplicationUser? User { get; private set; }
    
    public DateTime CreatedAtUtc { get; private set; } = DateTime.UtcNow;
    public DateTime LastSeenAtUtc { get; private set; } = DateTime.UtcNow;
    public PushPlatform Platform { get; private set; }
    public string Token { get; private set; } = null!;
    public string DeviceId { get; private set; } = null!;
    public DateTime? InvalidatedAtUtc { get; private set; }
    public TokenInvalidateReason? InvalidateReason { get; private set; }
    public string? LastErrorCode { get; private set; }
    public int FailureCount { get; private set; }

    /// <summary>
    /// The parameterless constructor is private, so outside code must use the public one, which
    /// requires user, platform, token and device.
    /// </summary>
    private PushDeviceToken() { }

    public PushDeviceToken(string userId, PushPlatform platform, string token, string deviceId)
    {
        UserId = userId;
        Platform = platform;
        Token = token;
        DeviceId = deviceId;
    }
    
    public bool IsActive => !InvalidatedAtUtc.HasValue;

    public void TouchSeen() => LastSeenAtUtc = DateTime.UtcNow;

    public void MarkFailure(string errorCode)
    {
        FailureCount += 1;
        LastErrorCode = errorCode;
    }

    public void Invalidate(TokenInvalidateReason reason, string? errorCode = null)
    {
        // A repeated call keeps the first invalidation time, reason and error code instead of
        // overwriting them.
        if (InvalidatedAtUtc.HasValue) return;
        InvalidatedAtUtc = DateTime.UtcNow;
        InvalidateReason = reason;
        LastErrorCode = errorCode;
    }

    public void ReplaceToken(string newToken)
    {
        Token = newToken;
        LastSeenAtUtc = DateTime.UtcNow;
        InvalidatedAtUtc = null;
        InvalidateReason = null;
        LastErrorCode = null;
        FailureCount = 0;
    }
}
