namespace Application.ValvoTix.PushTokens
{
    public enum FcmSendOutcomeKind
    {
        Delivered,

        /// <summary>
        /// The device token is rejected, unlike TransientFailure, which is only a temporary
        /// failure.
        /// </summary>
        InvalidToken,

        TransientFailure
    }

    /// <summary>
    /// Result of a single FCM send attempt.
    /// </summary>
    public sealed record FcmSendOutcome(FcmSendOutcomeKind Kind, string? ErrorCode = null);
}
