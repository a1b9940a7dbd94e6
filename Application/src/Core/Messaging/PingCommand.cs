using Domain.TempAbstractions.Messaging;

namespace Application.Core.Messaging;

/// <summary>
/// A ping received from the broker; it carries nothing.
/// </summary>
public sealed record PingCommand : ICommand;
