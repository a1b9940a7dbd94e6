using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Domain.Parameters.Broker.Messages;

namespace Application.CaApplication.Broker.Commands;

/// <summary>
/// Publikuje nową wiadomość do serwisu Komunikaty.
/// </summary>
public record BrokerNewsAddCommand(BrokerNewsMessage Message) : ICommand;
