/*
 * Contract for the push token lifecycle: registering tokens, listing a user's active ones,
 * invalidating by token or by device, recording FCM send results and cleanup.
 */
using Domain;

namespace Application.CaApplication.PushTokens;

public interface IPushTokenService
{
    Task RegisterOrUpdateAsync(RegisterPushTokenRequest req, CancellationToken ct);
    Task<IReadOnlyList<string>> GetActiveTokensAsync(string userId, CancellationToken ct);
    Task InvalidateByTokenAsync(string token, TokenInvalidateReason reason, string errorCode, CancellationToken ct);
    Task InvalidateByDeviceAsync(string userId, string deviceId, TokenInvalidateReason reason, CancellationToken ct);
    Task MarkFcmSendResultAsync(string token, FcmSendOutcome outcome, CancellationToken ct);
    /// <summary>
    /// Now is passed in, with separate retention periods for invalid and inactive tokens; an int
    /// count is returned.
    /// </summary>
    Task<int> CleanupAsync(DateTime now, TimeSpan invalidRetention, TimeSpan inactiveRetention, CancellationToken ct);
    Task MarkFcmSendResultsAsync(IEnumerable<string> tokens, FcmSendOutcome outcome, CancellationToken ct);
}
