/*
 * Request body carrying a social-login access token and a retry count.
 */
namespace Application.Controllers.ViewModels;

public class SocialCredentialsViewModel
{
    public string AccessToken { get; set; }
    public int RetryCounter { get; set; }
}
