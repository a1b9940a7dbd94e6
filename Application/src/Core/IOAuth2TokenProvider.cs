/*
 * Gets a company's OAuth2 access token per region; callers can disable caching.
 */
using Domain.Enums;
using System;
using System.Threading.Tasks;

namespace Application.Core
{
    public interface IOAuth2TokenProvider
    {
        Task<string> GetAccessTokenForCompany(Guid companyId, OAuth2Region region, bool disableCaching = false);
    }
}
