/*
 * Holds a user id and a company id as plain strings.
 */
namespace Application.Controllers.ViewModels;

public class AdCredetialsViewModel
{
    public string UserId { get; set; }
    public string CompanyId { get; set; }
}
