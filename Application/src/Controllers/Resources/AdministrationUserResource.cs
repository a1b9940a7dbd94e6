/*
 * Flat shape for a user in administration views: ids and names, plus flags for blocked, disabled,
 * password reset and having foreign ids.
 */
using Domain.Hr;

namespace Application.Controllers.Resources;

public class AdministrationUserResource
{
    public string Id { get; set; }
    public string DisplayName { get; set; }
    public bool Blocked { get; set; }
    public bool Disabled { get; set; }
    public string Email { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string UserName { get; set; }
    public bool PasswordWasReset { get; set; }
    public bool HasForeignIds { get; set; }
}
