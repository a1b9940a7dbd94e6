using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Broker.Commands;

/// <summary>
/// Publikuje nową wiadomość do serwisu Komunikaty.
/// </summary>
public record BrokerNewsAddCommand(BrokerNewsMessage Message) : ICommand;
