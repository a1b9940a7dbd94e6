namespace Application.Controllers.Resources;

/// <summary>
/// Counts of the users the caller sees, by state: online, active (enabled, has logged in, not
/// blocked, offline), blocked and never logged in.
/// </summary>
public class UsersLookupResource
{
    public int All { get; set; }

    public int Online { get; set; }

    public int Active { get; set; }

    public int Blocked { get; set; }

    public int NotLoggedIn { get; set; }
}
