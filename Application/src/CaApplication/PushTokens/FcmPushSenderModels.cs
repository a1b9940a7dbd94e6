namespace Application.CaApplication.PushTokens
{
    /// <summary>
    /// Result of a single FCM send attempt.
    /// </summary>
    public sealed record FcmSendOutcome(FcmSendOutcomeKind Kind, string? ErrorCode = null);
}
