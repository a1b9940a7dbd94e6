/*
 * Carries a user id, the old and new passwords and a code string.
 */
namespace Application.Controllers.ViewModels;

public class ChangePasswordViewModel
{
    public string ApplicationUserId { get; set; }
    public string OldPassword { get; set; }
    public string NewPassword { get; set; }
    public string Code { get; set; }
}
