namespace Domain.UserApplications;

/// <summary>
/// Base of an acceptance history entry: who acted, in which role, when, and with what note.
/// </summary>
public abstract class AcceptanceHistoryModel
{
    public int Id { get; set; }
    public DateTime DateTime { get; set; }
    public string? UserId { get; set; }
    public ApplicationUser? User { get; set; }
    public int? RoleId { get; set; }
    public ApplicationRole? Role { get; set; }
    public string? Note { get; set; }
}
