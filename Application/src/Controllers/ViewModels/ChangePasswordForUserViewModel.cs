/*
 * Names a user id and the new password to set for it.
 */
namespace Application.Controllers.ViewModels;

public class ChangePasswordForUserViewModel
{
    public string ApplicationUserId { get; set; }
    public string NewPassword { get; set; }
}
