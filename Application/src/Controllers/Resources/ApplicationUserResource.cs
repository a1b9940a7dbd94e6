/*
 * Represents a user account for the client: identity and login flags, names and external login
 * ids, and nested collections for foreign ids, company memberships, roles and additional
 * permissions. Manager and deputy appear both as ids and as nested users of this same type, so one
 * object can hold a small tree of related accounts.
 */
using System.Collections.Generic;
using Domain;
using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ApplicationUserResource
    {
        public string Id { get; set; }

        public string UserName { get; set; }

        public bool Blocked { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string FacebookId { get; set; }

        public string GoogleId { get; set; }

        public string Avatar { get; set; }

        /// <summary>
        /// Either the nested object or its id may be filled; with nulls ignored, an unfilled
        /// Manager is simply omitted.
        /// </summary>
        public ApplicationUserResource Manager { get; set; }
        
        public string ManagerId { get; set; }

        public ApplicationUserResource Deputy { get; set; }

        public string DeputyId { get; set; }

        public bool PasswordWasReset { get; set; }

        public bool ForceChangePassword { get; set; }

        public bool PasswordLifeTimeGone { get; set; }

        public ICollection<UserForeignIdResource> ForeignIds { get; set; }

        public ICollection<ApplicationUserCompanyResource> ApplicationUserCompany { get; set; }

        public ICollection<ApplicationRoleResource> Roles { get; set; }

        public ICollection<AdditionalUserPermissionResource> AdditionalRoles { get; set; }

        /// <summary>
        /// All four collections start empty so callers can add to them directly.
        /// </summary>
        public ApplicationUserResource()
        {
            ForeignIds = new List<UserForeignIdResource>();

            ApplicationUserCompany = new List<ApplicationUserCompanyResource>();

            Roles = new List<ApplicationRoleResource>();

            AdditionalRoles = new List<AdditionalUserPermissionResource>();
        }
    }
}
