namespace Presentation.SignalR;

/// <summary>
/// Claim types the hub service reads from a connection; nameof gives the claim type ("rol" holds
/// one permission code).
/// </summary>
public enum Roles
{
    rol
}
