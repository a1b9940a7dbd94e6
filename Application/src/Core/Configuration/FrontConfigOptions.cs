
/*
 * Holds the login page settings, with property initializers as the only source of defaults for
 * values the configuration leaves out.
 */
namespace Application.Core.Configuration;

/// <summary>
/// Login page settings sent to the front end. Nullable members can be left out of the
/// configuration.
/// </summary>
public class FrontConfigOptions
{
    public string? MainLoginType { get; set; } = "username";
    public string? DefaultDomain { get; set; } = "";
    /// <summary>
    /// These two stay null unless configured, while DefaultDomain falls back to an empty string.
    /// </summary>
    public string? ApiAdUrl { get; set; } = null;
    public string? OriginAdUrl { get; set; } = null;
    public bool SocialButtonGoogle { get; set; } = false;
    public bool SocialButtonFacebook { get; set; } = false;
    public bool WindowsAuthentication { get; set; } = false;
    public bool DomainAuthentication { get; set; } = false;
    /// <summary>
    /// As a nullable bool, this can be true, false or unset (null).
    /// </summary>
    public bool? UseSessionStorage { get; set; } = null;
    /// <summary>
    /// Set to 0 by default. IdleTimerLeft is 2 by default.
    /// </summary>
    public int IdleTimer { get; set; } = 0;
    public int IdleTimerLeft { get; set; } = 2;
    public string LoginPageType { get; set; } = "standard";
    public string? AzureAdClientId { get; set; }
    public string? AzureAdAuthority { get; set; }
    public string? AzureAdRedirectUri { get; set; }
    public string? AzureAdTenantId { get; set; }
    /// <summary>
    /// With no initializer, this and AzureButtonLabel are null when absent, despite non-nullable
    /// types.
    /// </summary>
    public string AzureAdScope { get; set; }
    public string AzureButtonLabel { get; set; }
    public string? OktaDomain { get; set; }
    public string OktaClientId { get; set; }
    /// <summary>
    /// This is null, not an empty array, when no scopes are configured.
    /// </summary>
    public string[] OktaScopes { get; set; }
    public string OktaAuthServerId { get; set; }
    public bool OktaAuthentication { get; set; }
    public string? Title { get; set; }
    public string LoginPageLogo { get; set; } = "";
    public bool OrderCta { get; set; } = false;
    public bool QrLogin { get; set; } = false;
}
