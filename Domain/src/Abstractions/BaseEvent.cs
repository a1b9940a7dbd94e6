using MediatR;

namespace Domain.Abstractions;

/// <summary>
/// A domain event raised by an entity and published through MediatR.
/// </summary>
public abstract class BaseEvent : INotification
{
}
