/*
 * Names a rate-limiting policy; the constant's value is its own identifier.
 */
namespace Presentation;

public static class RateLimitPolicies
{
    public const string QrLoginExchange = nameof(QrLoginExchange);
}
