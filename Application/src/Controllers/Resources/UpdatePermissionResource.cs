/*
 * Wraps a permission to update and offers a recursive copy from an ordered permission.
 */
namespace Application.Controllers.Resources
{
    public class UpdatePermissionResource
    {
        public PermissionResource Permission { get; set; }

        /// <summary>
        /// Copies the fields, then the Parent chain with one call per ancestor; a null input
        /// returns null, which ends the recursion at the root.
        /// </summary>
        public static PermissionResource Create(OrderedPermissionResource o)
        {
            if (o == null)
                return null;

            return new PermissionResource
            {
                Id = o.Id,
                Name = o.Name,
                IsActive = o.IsActive,
                IsHeader = o.IsHeader,
                IdentityRoleId = o.IdentityRoleId,
                Parent = Create(o.Parent)
            };
        }
    }
}
