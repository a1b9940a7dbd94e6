using Domain.Common;
using MediatR;

namespace Domain.TempAbstractions.Messaging;

/// <summary>
/// A query whose handler answers with a Result carrying a value.
/// </summary>
public interface IQuery<TResponse> : IRequest<Result<TResponse>>
{
}
