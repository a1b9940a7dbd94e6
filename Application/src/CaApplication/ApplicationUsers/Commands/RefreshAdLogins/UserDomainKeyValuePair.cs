namespace Application.CaApplication.ApplicationUsers.Commands.RefreshAdLogins;

/// <summary>
/// A user's id with the sign-in name stored for them, read without tracking.
/// </summary>
public sealed class UserDomainKeyValuePair
{
    public string Id { get; set; }
    public string? DomainUser { get; set; }
}
