namespace Application.Abstractions;

/// <summary>
/// The "ConnectionStrings" settings section, read through SetUpSecureConfig.
/// </summary>
public class ConnectionStringsDto
{
    public string? Default { get; set; }
}
