using Domain.Common;
using MediatR;

namespace Domain.TempAbstractions.Messaging;

/// <summary>
/// Handles a command without a value.
/// </summary>
public interface ICommandHandler<TCommand> : IRequestHandler<TCommand, Result>
    where TCommand : ICommand
{
}
