/*
 * One step in a template's role-based acceptance queue, pairing a role name with its position.
 */
namespace Application.Core.Solid.WizardEntities
{
    public class ApplicationTemplateAcceptanceRoleQueue
    {
        public string RoleName { get; set; }
        public short Order { get; set; }
    }
}
