/*
 * Request body for a password reset: the reset token and the new password.
 */
namespace Application.Controllers.ViewModels;

public class ResetPasswordViewModel
{
    public string Token { get; set; }
    public string Password { get; set; }
}
