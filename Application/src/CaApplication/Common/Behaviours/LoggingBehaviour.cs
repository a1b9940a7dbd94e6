/*
 * A MediatR pre-processor that writes one information log entry per request before its handler
 * runs, naming the request type and the caller's user id. Requests marked ISkipLoggingBehaviour
 * are not logged. Those marked ISecureLoggingBehaviour are logged without their content, and all
 * others with their JSON form.
 */
using System.Text.Json;
using Application.Abstractions;
using Application.CaApplication.Common.Interfaces;
using MediatR.Pipeline;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Common.Behaviours;

public class LoggingBehaviour<TRequest> : IRequestPreProcessor<TRequest> where TRequest : notnull
{
    private readonly ILogger<TRequest> _logger;
    private readonly ICurrentUserService _currentUserService;

    public LoggingBehaviour(ILogger<TRequest> logger, ICurrentUserService currentUserService)
    {
        _logger = logger;
        _currentUserService = currentUserService;
    }

    public Task Process(TRequest request, CancellationToken cancellationToken)
    {
        if (request is ISkipLoggingBehaviour)
            return Task.CompletedTask;

        var requestName = typeof(TRequest).Name;
        // A missing user id is logged as an empty string, not null.
        var userId = _currentUserService.UserId ?? string.Empty;

        if (request is ISecureLoggingBehaviour)
        {
            _logger.LogInformation("Request: {Name} {@UserId}", requestName, userId);
            return Task.CompletedTask;
        }

        string content;
        try
        {
            // The request is serialized by its runtime type, so properties declared on a derived
            // request are included.
            content = JsonSerializer.Serialize(request, request.GetType());
        }
        catch (Exception)
        {
            // A request that cannot be serialized is still logged, with empty content, and the
            // pipeline goes on.
            content = string.Empty;
        }

        _logger.LogInformation("Request: {Name} {@UserId} {@Request}", requestName, userId, content);
        return Task.CompletedTask;
    }
}
