/*
 * Carries a user's new roles, additional permission updates, a flag telling whether those
 * additional permissions were edited, and per-role selected-all entries.
 */
using System.Collections.Generic;

namespace Application.Controllers.Resources
{
    public class UpdateUserRoleResource
    {
        public ICollection<ApplicationRoleResource> Roles { get; set; }
        
        public ICollection<UpdatePermissionResource> AdditionalUserPermissions { get; set; }

        public bool AdditionalPermissionsEdited { get; set; }

        /// <summary>
        /// The "all closed orders" flag per held role.
        /// </summary>
        public ICollection<UserRoleSelectedAllResource> Permissions { get; set; } = new List<UserRoleSelectedAllResource>();


        /// <summary>
        /// Roles and AdditionalUserPermissions start empty, like Permissions, so none is null on a
        /// new instance.
        /// </summary>
        public UpdateUserRoleResource()
        {
            Roles = new List<ApplicationRoleResource>();
            AdditionalUserPermissions = new List<UpdatePermissionResource>();
        }
    }
}
