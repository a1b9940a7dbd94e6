/*
 * Plain settable data object with no logic, carrying one group member's identity, contact, role
 * and contract fields.
 */
namespace Application.Core.Solid.WizardEntities;

/// <summary>
/// A user shown inside a structure group; also the base for managers.
/// </summary>
public class WizardStructureGroupUserDto
{
    public string Id { get; set; }
    public string DisplayName { get; set; }
    public bool CanDeleteFromGroup { get; set; }
    public string Department { get; set; }
    public string FirstLastName { get; set; }
    /// <summary>
    /// Left null, not empty, unless a caller assigns an array.
    /// </summary>
    public string[] RoleNames { get; set; }
    public DateTime? ContractBeginAt { get; set; }
    public DateTime? ContractEndAt { get; set; }
    /// <summary>
    /// Set on its own; nothing here derives it from the two nullable contract dates above.
    /// </summary>
    public int? ContractExpireIn { get; set; }
    public string? Email { get; set; }
    public string? ImagePath { get; set; }
    public string? Login { get; set; }
    public string? MobilePhoneNumber { get; set; }
    public string? PhoneNumber { get; set; }
    public string? SupervisorDisplayName { get; set; }
    public string UserId { get; set; }
}
