using Domain.Common;
using MediatR;

namespace Domain.TempAbstractions.Messaging;

/// <summary>
/// A command without a value; its handler answers with a Result.
/// </summary>
public interface ICommand : IRequest<Result>
{
}
