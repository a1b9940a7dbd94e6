namespace Application.CaWebAPI.Services;

/// <summary>
/// The Azure AD application and the checks that a token of the current request is validated
/// against.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
public class AzureAdTokenAttribute(string tenantId, string clientId, string audience, bool validateAudience = true, bool validateIssuer = true) : Attribute
{
    public string TenantId { get; } = tenantId;

    public string ClientId { get; } = clientId;

    public string Audience { get; } = audience;

    public bool ValidateAudience { get; } = validateAudience;

    public bool ValidateIssuer { get; } = validateIssuer;
}
