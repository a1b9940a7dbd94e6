/*
 * Carries a single user id string and nothing else.
 */
namespace Application.Controllers.ViewModels;

public class DisableUserViewModel
{
    public string ApplicationUserId { get; set; }
}
