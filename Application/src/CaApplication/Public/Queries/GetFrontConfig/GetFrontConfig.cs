/*
 * Builds the settings payload a client reads to set up its login page and session behaviour, from
 * bound front-end options plus a few raw configuration keys. The handler copies most option values
 * straight into the response. Client ID, tenant ID, Okta domain and title fall back to another
 * source when the option is blank. Nothing here does I/O or awaits, so the result is a completed
 * task. The response class fixes every JSON field name with attributes, mixing camelCase and
 * snake_case names.
 */
using Application.Core.Configuration;
using Domain;
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using System.Text.Json.Serialization;

namespace Application.CaApplication.Public.Queries.GetFrontConfig {

    /// <summary>
    /// Carries no parameters, so every request for the same running configuration gets the same
    /// payload.
    /// </summary>
    public sealed record GetFrontConfigQuery : IQuery<FrontConfigResponse>;

    /// <summary>
    /// Both options are read through IOptions, whose Value is built once and cached for the app's
    /// lifetime. The IConfiguration indexer reads the providers on each call.
    /// </summary>
    public sealed class GetFrontConfigQueryHandler(
        IOptions<FrontConfigOptions> frontConfig,
        IOptions<ErpSystemSettings> erpSystemSettings,
        IConfiguration configuration)
        : IQueryHandler<GetFrontConfigQuery, FrontConfigResponse> {

        public Task<Result<FrontConfigResponse>> Handle(GetFrontConfigQuery request, CancellationToken cancellationToken) {
            // Each Value is read once into a local, and every property below is copied from these
            // two snapshots.
            FrontConfigOptions configSnapshot = frontConfig.Value;
            ErpSystemSettings erpSystemSettingsSnapshot = erpSystemSettings.Value;

            FrontConfigResponse response = new() {
                ApiAdUrl = configSnapshot.ApiAdUrl,
                OriginAdUrl = configSnapshot.OriginAdUrl,
                SocialButtonGoogle = configSnapshot.SocialButtonGoogle,
                SocialButtonFacebook = configSnapshot.SocialButtonFacebook,
                WindowsAuthentication = configSnapshot.WindowsAuthentication,
                DomainAuthentication = configSnapshot.DomainAuthentication,
                UseSessionStorage = configSnapshot.UseSessionStorage,
                IdleTimer = configSnapshot.IdleTimer,
                IdleTimerLeft = configSnapshot.IdleTimerLeft,
                AzureAdClientId = Coalesce(configSnapshot.AzureAdClientId, configuration["AzureAd:ClientId"]),
                AzureAdAuthority = configSnapshot.AzureAdAuthority,
                AzureAdRedirectUri = configSnapshot.AzureAdRedirectUri,
                AzureAdTenantId = Coalesce(configSnapshot.AzureAdTenantId, configuration["AzureAd:TenantId"]),
                AzureAdScope = configSnapshot.AzureAdScope,
                AzureButtonLabel = configSnapshot.AzureButtonLabel,
                OktaDomain = Coalesce(configSnapshot.OktaDomain, configuration["OktaDomain"]),
                OktaClientId = configSnapshot.OktaClientId,
                OktaScopes = configSnapshot.OktaScopes,
                OktaAuthServerId = configSnapshot.OktaAuthServerId,
                OktaAuthentication = configSnapshot.OktaAuthentication,
                Title = Coalesce(configSnapshot.Title, erpSystemSettingsSnapshot.ProductName),
                MainLoginType = configSnapshot.MainLoginType,
                DefaultDomain = configSnapshot.DefaultDomain,
                LoginPageType = configSnapshot.LoginPageType,
                LoginPageLogo = configSnapshot.LoginPageLogo,
                OrderCta = configSnapshot.OrderCta,
                QrLogin = configSnapshot.QrLogin,
            };
            
            // Always succeeds; no branch returns a failure.
            return Task.FromResult(Result.Success(response));
        }

        /// <summary>
        /// Returns primary unless it is null, empty or whitespace, and otherwise returns fallback
        /// unchanged, even if fallback is itself null or blank. For example, ("  ", "abc") gives
        /// "abc", and (null, null) gives null.
        /// </summary>
        private static string? Coalesce(string? primary, string? fallback) {
            if (!string.IsNullOrWhiteSpace(primary)) {
                return primary;
            }
            return fallback;
        }
    }

    /// <summary>
    /// The JSON names are set explicitly, so renaming a C# property does not change the wire
    /// format. Changing an attribute does, and the client must match it.
    /// </summary>
    public sealed class FrontConfigResponse {
        [JsonPropertyName("apiUrl")]
        public string? ApiUrl { get; set; }

        [JsonPropertyName("hub")]
        public string? Hub { get; set; }

        [JsonPropertyName("apiAdUrl")]
        public string? ApiAdUrl { get; set; }

        [JsonPropertyName("originAdUrl")]
        public string? OriginAdUrl { get; set; }

        /// <summary>
        /// Uses snake_case while most fields use camelCase, as do the facebook and idle-timer
        /// fields.
        /// </summary>
        [JsonPropertyName("social_button_google")]
        public bool SocialButtonGoogle { get; set; }

        [JsonPropertyName("social_button_facebook")]
        public bool SocialButtonFacebook { get; set; }

        [JsonPropertyName("windowsAuthentication")]
        public bool WindowsAuthentication { get; set; }

        [JsonPropertyName("domainAuthentication")]
        public bool DomainAuthentication { get; set; }

        /// <summary>
        /// Nullable, so the payload can carry an unset state distinct from false.
        /// </summary>
        [JsonPropertyName("useSessionStorage")]
        public bool? UseSessionStorage { get; set; }

        [JsonPropertyName("idle_timer")]
        public int IdleTimer { get; set; }

        [JsonPropertyName("idle_timer_left")]
        public int IdleTimerLeft { get; set; }

        [JsonPropertyName("azureAdClientId")]
        public string? AzureAdClientId { get; set; }

        [JsonPropertyName("azureAdAuthority")]
        public string? AzureAdAuthority { get; set; }

        [JsonPropertyName("azureAdRedirectUri")]
        public string? AzureAdRedirectUri { get; set; }

        [JsonPropertyName("azureAdTenantId")]
        public string? AzureAdTenantId { get; set; }

        [JsonPropertyName("azureAdScope")]
        public string? AzureAdScope { get; set; }

        [JsonPropertyName("azureButtonLabel")]
        public string? AzureButtonLabel { get; set; }

        [JsonPropertyName("oktaDomain")]
        public string? OktaDomain { get; set; }

        [JsonPropertyName("oktaClientId")]
        public string? OktaClientId { get; set; }

        [JsonPropertyName("oktaScopes")]
        public string[]? OktaScopes { get; set; }

        [JsonPropertyName("oktaAuthServerId")]
        public string? OktaAuthServerId { get; set; }

        [JsonPropertyName("oktaAuthentication")]
        public bool OktaAuthentication { get; set; }

        [JsonPropertyName("title")]
        public string? Title { get; set; }

        [JsonPropertyName("mainLoginType")]
        public string? MainLoginType { get; set; }

        [JsonPropertyName("defaultDomain")]
        public string? DefaultDomain { get; set; }

        [JsonPropertyName("loginPageType")]
        public string? LoginPageType { get; set; }

        [JsonPropertyName("loginPageLogo")]
        public string? LoginPageLogo { get; set; }

        [JsonPropertyName("orderCta")]
        public bool OrderCta { get; set; }

        [JsonPropertyName("qrLogin")]
        public bool QrLogin { get; set; }
    }
}
