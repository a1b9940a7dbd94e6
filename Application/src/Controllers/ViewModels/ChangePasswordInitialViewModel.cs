/*
 * Carries a single user id string and nothing else.
 */
namespace Application.Controllers.ViewModels;

public class ChangePasswordInitialViewModel
{
    public string ApplicationUserId { get; set; }
}
