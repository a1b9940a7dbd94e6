/*
 * Contract that asynchronously builds a ClaimsPrincipal from an AzureAdTokenAttribute.
 */
using System.Security.Claims;
using System.Threading.Tasks;

namespace Application.CaWebAPI.Services;

public interface IAzureAdTokenValidationService
{
    Task<ClaimsPrincipal> GetClaimsPrincipalAsync(AzureAdTokenAttribute azureAdData);
}
