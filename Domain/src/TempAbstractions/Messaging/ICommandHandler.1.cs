using Domain.Common;
using MediatR;

namespace Domain.TempAbstractions.Messaging;

/// <summary>
/// Handles a command whose result carries a value.
/// </summary>
public interface ICommandHandler<TCommand, TResponse> : IRequestHandler<TCommand, Result<TResponse>>
    where TCommand : ICommand<TResponse>
{
}
