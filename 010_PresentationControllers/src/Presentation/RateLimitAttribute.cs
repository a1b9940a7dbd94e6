using System.Collections.Concurrent;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Presentation;

/// <summary>
/// Fixed-window limit for one action: at most PermitLimit calls per Period seconds for each key,
/// the key being CustomKey (or the action name) plus the caller's IP and/or user id as chosen.
/// Further calls in the window get 429.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
public sealed class RateLimitAttribute : ActionFilterAttribute
{
    private static readonly ConcurrentDictionary<string, Window> Windows = new();

    public int PermitLimit { get; set; } = 100;

    /// <summary>
    /// Length of the window in seconds.
    /// </summary>
    public int Period { get; set; } = 60;

    public bool ByIp { get; set; } = true;

    public bool ByUserId { get; set; }

    public string? CustomKey { get; set; }

    public override void OnActionExecuting(ActionExecutingContext context)
    {
        var http = context.HttpContext;
        var key = CustomKey ?? context.ActionDescriptor.DisplayName;
        if (ByIp)
            key += "|" + http.Connection.RemoteIpAddress;
        if (ByUserId)
            key += "|" + http.User.Claims.FirstOrDefault(c => c.Type == "id")?.Value;

        var now = DateTime.UtcNow;
        var window = Windows.AddOrUpdate(key,
            _ => new Window(now, 1),
            (_, current) => now - current.Start >= TimeSpan.FromSeconds(Period)
                ? new Window(now, 1)
                : current with { Count = current.Count + 1 });

        if (window.Count > PermitLimit)
            context.Result = new StatusCodeResult(StatusCodes.Status429TooManyRequests);
    }

    private sealed record Window(DateTime Start, int Count);
}
