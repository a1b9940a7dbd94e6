/*
 * Extends SocialCredentialsViewModel with one extra Domain string property.
 */
namespace Application.Controllers.ViewModels;

public class OktaCredentialsViewModel : SocialCredentialsViewModel
{
    public string Domain { get; set; }
}
