namespace Domain;

/// <summary>
/// Shortcuts of the standard application roles.
/// </summary>
public static class ApplicationRoles
{
    public const string Pracownik = "pracownik";
}
