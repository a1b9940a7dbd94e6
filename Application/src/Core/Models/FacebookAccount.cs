/*
 * Holds Facebook account fields: id, email, first and last name.
 */
namespace Application.Core.Models;

public class FacebookAccount
{
    public string Id { get; set; }
    public string Email { get; set; }
    public string First_Name { get; set; }
    public string Last_Name { get; set; }
}
