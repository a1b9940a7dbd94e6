/*
 * Pairs a role id with its SelectedAll flag.
 */
namespace Application.Controllers.Resources
{
    public class UserRoleSelectedAllResource
    {
        public int RoleId { get; set; }

        public bool SelectedAll { get; set; }
    }
}
