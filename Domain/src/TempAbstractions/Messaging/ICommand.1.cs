using Domain.Common;
using MediatR;

namespace Domain.TempAbstractions.Messaging;

/// <summary>
/// A command whose handler answers with a Result carrying a value.
/// </summary>
public interface ICommand<TResponse> : IRequest<Result<TResponse>>
{
}
