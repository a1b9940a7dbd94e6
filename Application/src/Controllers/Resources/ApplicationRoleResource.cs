/*
 * Models a role as exchanged with the client: its descriptive fields, the company it belongs to,
 * whether users hold it, the permissions it grants and a separate list of permission changes to
 * apply. A smaller companion type carries just what is needed to create a role.
 */
using System;
using System.Collections.Generic;
using Domain;
using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    /// <summary>
    /// With Newtonsoft.Json, properties whose value is null are left out of the serialized object.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ApplicationRoleResource
    {
        public int Id { get; set; }
        
        [StringValidator]
        public string Name { get; set; }
        
        [StringValidator]
        public string Language { get; set; }
        
        public bool IsActive { get; set; }

        [StringValidator]
        public string Shortcut { get; set; }
        
        [StringValidator]
        public string ErpName { get; set; }

        public bool CanCopyToDeputy { get; set; }

        public string CompanyId { get; set; }

        public bool HasUsers { get; set; }

        public ICollection<IdentityRoleResource> Permissions { get; set; }
        
        public ICollection<UpdatePermissionResource> PermissionsToUpdate { get; set; }

        /// <summary>
        /// Both collections start empty, so a freshly built instance never holds a null list.
        /// </summary>
        public ApplicationRoleResource()
        {
            Permissions = new List<IdentityRoleResource>();

            PermissionsToUpdate = new List<UpdatePermissionResource>();
        }
    }

    public class ApplicationRoleCreateResource
    {
        public string Name { get; set; }
        public string CompanyId { get; set; }

        public ApplicationRoleCreateResource() { }

        /// <summary>
        /// Stores the company Guid in its default hyphenated string form.
        /// </summary>
        public ApplicationRoleCreateResource(Guid companyId, string name)
        {
            CompanyId = companyId.ToString();
            Name = name;
        }
    }
}
