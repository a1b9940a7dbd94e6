namespace Application.Core.Repositories;

/// <summary>
/// The next acceptance step of a path: a role, or a user when one is named; both empty when the
/// path is finished.
/// </summary>
public class NextAcceptanceStepResult
{
    public int? RoleId { get; set; }
    public string? UserId { get; set; }
}
