/*
 * Command that trades a QR login code for a JwtResponse.
 */
using Application.Core.Helpers;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Authentications.Command.QrLogin;

public sealed record ExchangeQrLoginCodeCommand(string Code)
    : ICommand<JwtResponse>;
