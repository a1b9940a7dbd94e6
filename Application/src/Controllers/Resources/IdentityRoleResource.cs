/*
 * Carries an identity role's string id and its name.
 */
namespace Application.Controllers.Resources
{
    public class IdentityRoleResource
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
