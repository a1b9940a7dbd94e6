/*
 * A set of independent yes/no flags, one per action, each false unless set explicitly.
 */
namespace Application.Controllers.Resources
{
    public class ApplicationDetailsPermissions
    {
        public bool Cancel { get; set; }

        public bool Reject { get; set; }

        public bool Accept { get; set; }

        public bool AcceptFinal { get; set; }

        public bool AcceptDeputy { get; set; }
    }
}
