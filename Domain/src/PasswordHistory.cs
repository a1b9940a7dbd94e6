/*
 * Stores one password hash for a user; CreatedDate defaults to local time at construction, though
 * it can be set to null.
 */
namespace Domain;

public class PasswordHistory
{    
    public int Id { get; set; }
    public string ApplicationUserId { get; set; }
    public ApplicationUser ApplicationUser { get; set; }
    public string Hash { get; set; }
    public DateTime? CreatedDate { get; set; } = DateTime.Now; 
    public PasswordHistory() { }
}
