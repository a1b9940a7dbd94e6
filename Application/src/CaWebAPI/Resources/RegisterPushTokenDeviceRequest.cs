/*
 * Request body registering one device's push token for a platform.
 */
using Domain;

namespace Application.CaWebAPI.Resources;

public sealed record RegisterPushTokenDeviceRequest(PushPlatform Platform, string DeviceId, string Token);
