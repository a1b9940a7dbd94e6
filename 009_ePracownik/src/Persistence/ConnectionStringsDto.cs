namespace Persistence;

/// <summary>
/// The "ConnectionStrings" settings section, read through SetUpSecureConfig.
/// </summary>
public class ConnectionStringsDto
{
    public string? Default { get; set; }
}
