using Application.CaApplication.Common.Interfaces;
using MediatR;

namespace Application.CaApplication.Authentications.Command.ValidateDomainAuth;

///  <summary>
///  Komenda uwierzytelniająca użytkownika w domenie.
///  </summary>
public record ValidateDomainAuthCommand(string Domain, string Username, string Password) : IRequest<(bool IsValid, string Domain, string Username)>, ISecureLoggingBehaviour;
