/*
 * Sits around the handler in the MediatR pipeline. Its try block covers every later behaviour as
 * well as the handler itself.
 */
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Common.Behaviours;

/// <summary>
/// Logs an exception that leaves a handler and throws it on unchanged.
/// </summary>
public class UnhandledExceptionBehaviour<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse> where TRequest : notnull
{
    private readonly ILogger<TRequest> _logger;

    public UnhandledExceptionBehaviour(ILogger<TRequest> logger)
    {
        _logger = logger;
    }

    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
    {
        try
        {
            return await next();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Unhandled exception for request {Name}", typeof(TRequest).Name);
            // A bare throw keeps the original stack trace, so outer behaviours and callers see the
            // same exception object.
            throw;
        }
    }
}
