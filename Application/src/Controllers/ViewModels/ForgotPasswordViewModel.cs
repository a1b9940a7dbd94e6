/*
 * Holds a UserData string and a Language string, with no logic.
 */
namespace Application.Controllers.ViewModels;

public class ForgotPasswordViewModel
{
    public string UserData { get; set; }
    public string Language { get; set; }
}
