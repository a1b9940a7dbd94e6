/*
 * Times each request through the rest of the pipeline and the handler. When a request runs over
 * the threshold, it logs a warning naming the request type, the elapsed milliseconds and the
 * caller's user id.
 */
using System.Diagnostics;
using Application.Abstractions;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Common.Behaviours;

/// <summary>
/// Logs a warning for each request that takes longer than half a second.
/// </summary>
public class PerformanceBehaviour<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse> where TRequest : notnull
{
    /// <summary>
    /// The stopwatch is restarted on each Handle call, so it always measures only the latest
    /// request.
    /// </summary>
    private readonly Stopwatch _timer = new();
    private readonly ILogger<TRequest> _logger;
    private readonly ICurrentUserService _currentUserService;

    public PerformanceBehaviour(ILogger<TRequest> logger, ICurrentUserService currentUserService)
    {
        _logger = logger;
        _currentUserService = currentUserService;
    }

    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
    {
        _timer.Restart();
        // If next throws, the exception leaves before the timer is read, so a failing slow request
        // gets no warning.
        var response = await next();
        _timer.Stop();

        var elapsedMilliseconds = _timer.ElapsedMilliseconds;
        // The test is strictly greater than, so a request taking exactly 500 ms is not logged.
        if (elapsedMilliseconds > 500)
        {
            _logger.LogWarning("Long running request: {Name} ({ElapsedMilliseconds} milliseconds) {@UserId}",
                typeof(TRequest).Name, elapsedMilliseconds, _currentUserService.UserId ?? string.Empty);
        }

        return response;
    }
}
