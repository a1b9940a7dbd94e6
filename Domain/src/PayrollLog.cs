/*
 * Ties a required user to an optional viewer user, with an integer key and a creation time.
 */
namespace Domain;
public class PayrollLog
{
    public int Id { get; set; }
    public string? ViewerId { get; set; }
    public ApplicationUser? Viewer { get; set; }
    public string UserId { get; set; }
    public ApplicationUser User { get; set; }

    public DateTime CreatedDate { get; set; }
}
