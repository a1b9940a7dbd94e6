/*
 * Records one change of an HR item's value: the old and new text, the optional user who made it,
 * and the local time the record was created.
 */
namespace Domain;

/// <summary>
/// One change of an HR item's value.
/// </summary>
public class UserApplicationHrItemChangeHistory
{
    public int Id { get; set; }
    public string? OldValue { get; set; }
    public string? NewValue { get; set; }
    public string? UserId { get; set; }
    public ApplicationUser? User { get; set; }
    public DateTime CreatedDate { get; set; } = DateTime.Now;

    public int UserApplicationHrItemId { get; set; }
    public UserApplicationHrItem UserApplicationHrItem { get; set; }
}
