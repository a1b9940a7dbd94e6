using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.Extensions.Logging;

namespace Application.Core.Messaging;

/// <summary>
/// Simple handler for <see cref="PingCommand"/>: logs the ping and reports success.
/// </summary>
public sealed class PingCommandHandler : ICommandHandler<PingCommand>
{
    private readonly ILogger<PingCommandHandler> _logger;
    public PingCommandHandler(ILogger<PingCommandHandler> logger) => _logger = logger;

    /// <summary>
    /// Nothing is awaited, so this returns an already-completed task and always reports success,
    /// whatever the request holds.
    /// </summary>
    public Task<Result> Handle(PingCommand request, CancellationToken cancellationToken)
    {
        _logger.LogDebug("[Messaging] Ping handled");
        return Task.FromResult(Result.Success());
    }
}
