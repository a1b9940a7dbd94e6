/*
 * Holds a user name, a password and a flag named DisableCookie.
 */
namespace Application.Controllers.ViewModels;

public class CredentialsViewModel
{
    public string UserName { get; set; }
    public string Password { get; set; }
    public bool DisableCookie { get; set; }
}
