using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Broker.Commands;

/// <summary>
/// Usuwa wiadomość w serwisie Komunikaty.
/// </summary>
public sealed record BrokerNewsRemoveCommand(int NewsId) : ICommand;
