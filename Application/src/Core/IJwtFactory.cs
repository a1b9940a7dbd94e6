/*
 * Contract for JWT creation: it builds a ClaimsIdentity from user, company, roles, provider and
 * two-factor state, or an empty identity from id and provider, and encodes an identity into a
 * token string.
 */
using Domain.Common;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Domain.ApplicationModel;

namespace Application.Core
{
    public interface IJwtFactory
    {
        Task<string> GenerateEncodedToken(ClaimsIdentity identity);
        ClaimsIdentity GenerateClaimsIdentity(string userName, string id, string[] roles, string companyId,
            string provider, IEnumerable<ApplicationRoleShort> userRoles, bool twoFactorEnabled, bool twoFactorValidated);
        ClaimsIdentity GenerateEmptyClaimsIdentity(string id, string provider);
    }
}
