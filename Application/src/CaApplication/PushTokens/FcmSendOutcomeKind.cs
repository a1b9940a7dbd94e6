/*
 * Outcome categories for an FCM send, stored as short and numbered from one.
 */
namespace Application.CaApplication.PushTokens;

public enum FcmSendOutcomeKind : short
{
    Success = 1,
    InvalidToken = 2,
    TransientFailure = 3,
    PermanentFailure = 4,
}
