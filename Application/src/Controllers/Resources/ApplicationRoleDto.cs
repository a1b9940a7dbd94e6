/*
 * Carries a role's numeric id and name between layers.
 */
namespace Application.Controllers.Resources
{
    public class ApplicationRoleDto
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
