/*
 * Parameterless request; the handler takes user and company from the current caller.
 */
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Authentications.Command.QrLogin;

public sealed record IssueQrLoginCodeCommand() : ICommand<IssueQrLoginCodeResult>;
