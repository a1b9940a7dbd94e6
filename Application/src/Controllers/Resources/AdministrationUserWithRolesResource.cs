/*
 * Builds the administration view of a user for one company. Map swaps in the user's
 * company-specific user name, email and disabled flag, and narrows roles and permissions to that
 * company. The list overload applies Map lazily to each user. Null properties are omitted from the
 * JSON.
 */
using AutoMapper;

using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class AdministrationUserWithRolesResource
    {
        public string Id { get; set; }

        public bool Blocked { get; set; }

        public bool Disabled { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool? HasPhoto { get; set; }

        public string UserName { get; set; }

        public DateTime? FirstLogin { get; set; }

        public DateTime? LastLogin { get; set; }

        public bool PasswordWasReset { get; set; }

        public string? FacebookId { get; set; }

        public bool HasForeignIds { get; set; }

        public string CurrentCompanyId { get; set; }

        public List<ApplicationRoleResource> Roles
        {
            get;
            set;
        }

        /// <summary>
        /// Internal, so the default serializer skips it; Map reads it to build Roles and then sets
        /// it to null.
        /// </summary>
        internal ICollection<ApplicationRoleResource> RolesTemp { get; set; }

        public IEnumerable<AdditionalUserPermissionResource> AdditionalPermissions { get; set; }

        public AdministrationUserWithRolesResource()
        {
            Roles = new List<ApplicationRoleResource>();
            RolesTemp = new List<ApplicationRoleResource>();
            AdditionalPermissions = new List<AdditionalUserPermissionResource>();
        }

        /// <summary>
        /// Deferred with yield: nothing is mapped until enumerated, and each enumeration maps
        /// again. Because companyId is parsed per user, a bad id throws on the first MoveNext
        /// rather than at this call.
        /// </summary>
        public static IEnumerable<AdministrationUserWithRolesResource> Map(List<Domain.ApplicationUser> users, IMapper mapper,
            string companyId, bool withRoles = true)
        {
            foreach (Domain.ApplicationUser user in users)
            {
                yield return Map(user, mapper, companyId, withRoles);
            }
        }

        public static AdministrationUserWithRolesResource Map(Domain.ApplicationUser user, IMapper mapper,
            string companyId, bool withRoles = true)
        {
            // Throws if companyId is not a Guid string. The Guid comparison below ignores letter
            // case, unlike the exact string comparisons on roles and permissions further down.
            var company = new Guid(companyId);

            //check if user has relation with the company and return based on the data for this company
            var userCompanyRecord = user.ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == company);

            // With no company record, the result is a minimal disabled entry whose UserName is the
            // user Id. Roles and AdditionalPermissions stay as the constructor's empty lists.
            if (userCompanyRecord == null)
            {
                return new AdministrationUserWithRolesResource()
                {
                    Id = user.Id,
                    UserName = user.Id,
                    Email = user.Email,
                    Disabled = true,
                    CurrentCompanyId = companyId,
                    FirstName = user.FirstName,
                    LastName = user.LastName
                };
            }

            var result = mapper.Map<Domain.ApplicationUser, AdministrationUserWithRolesResource>(user);
            result.CurrentCompanyId = companyId;

            result.UserName = userCompanyRecord.UserName;
            result.Email = userCompanyRecord.Email;
            result.Disabled = userCompanyRecord.Disabled;

            if (withRoles)
            {
                result.Roles = result.RolesTemp.Where(role => role.CompanyId == companyId).ToList();
                // Where is not materialized, so the filter runs again each time
                // AdditionalPermissions is enumerated.
                result.AdditionalPermissions = result.AdditionalPermissions.Where(c => c.CompanyId == companyId);
            }
            else
            {
                result.Roles = null;
                result.AdditionalPermissions = null;
            }

            result.RolesTemp = null;

            // False becomes null so the flag is left out of the JSON; true and null pass through
            // unchanged.
            if (result.HasPhoto == false)
            {
                result.HasPhoto = null;
            }

            return result;
        }
    }
}
