namespace Domain;

/// <summary>
/// The roles that handle a benefit request: the committee that recommends an amount and the role
/// that decides it.
/// </summary>
public class BenefitManagementRoles
{
    public int? CommitteeRoleId { get; set; }
    public int? DecisionRoleId { get; set; }

    /// <summary>
    /// Both roles must be set before permissions can be worked out.
    /// </summary>
    public bool IsNotValid() => CommitteeRoleId is null || DecisionRoleId is null;
}
