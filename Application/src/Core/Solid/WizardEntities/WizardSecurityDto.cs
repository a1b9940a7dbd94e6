/*
 * Holds the wizard's security step as four nested groups. The constructor creates each one, so
 * none starts null, and the Company map reads their members through these paths.
 */
using Application.Controllers.Resources;

namespace Application.Core.Solid.WizardEntities;

public class WizardSecurityDto
{
    public CompanyCardUserAccount UserAccount { get; set; }
    public CompanyCardAuthentication Authentication { get; set; }
    public PasswordConfigResource PasswordConfig { get; set; }
    public CompanyCardApplication Application { get; set; }

    public WizardSecurityDto()
    {
        UserAccount = new CompanyCardUserAccount();
        Authentication = new CompanyCardAuthentication();
        PasswordConfig = new PasswordConfigResource();
        Application = new CompanyCardApplication();
    }
}
