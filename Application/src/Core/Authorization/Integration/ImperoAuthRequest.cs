/*
 * Credentials and requested audiences sent when asking for a token.
 */
namespace Application.Core.Authorization.Integration;

public record ImperoAuthRequest(
    string UserName,
    string Password,
    string[] Audiences
);
