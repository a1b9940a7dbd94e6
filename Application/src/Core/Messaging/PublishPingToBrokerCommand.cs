using MediatR;

namespace Application.Core.Messaging;

/// <summary>
/// Request to publish a ping with the given text to the broker of a company.
/// </summary>
public sealed record PublishPingToBrokerCommand(Guid CompanyId, string Text)
    : IRequest<Guid>;
