using Domain;

namespace Application.CaApplication.PushTokens;

/// <summary>
/// Rejestruje token push dla urządzenia użytkownika.
/// </summary>
public sealed record RegisterPushTokenRequest(
    string UserId,
    PushPlatform Platform,
    string DeviceId,
    string Token);
