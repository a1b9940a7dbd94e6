/*
 * Holds a user's email, names, FacebookId and user name; ContactElementsViewModel reads Email and
 * FacebookId from it when serializing.
 */
namespace Application.Controllers.ViewModels;

public class ApplicationUserMinimalViewModel
{
    public string Email { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string FacebookId { get; set; }
    public string UserName { get; set; }
}
