/*
 * Pairs an application role, keyed by int, with an Identity role, keyed by string, through both
 * ids and navigations.
 */
using Microsoft.AspNetCore.Identity;

namespace Domain.ApplicationModel
{
    public class ApplicationRolePermission
    {
        public int ApplicationRoleId { get; set; }
        public ApplicationRole ApplicationRole { get; set; }
        public string IdentityRoleId { get; set; }
        public IdentityRole IdentityRole { get; set; }
    }
}
