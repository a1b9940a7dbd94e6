/*
 * Record of two loan role flags with checks for which roles are set.
 */
namespace Domain.Dto;

public record LoanPermissions(bool CommitteeRole, bool DecisionRole)
{
    public bool Any() => CommitteeRole || DecisionRole;
    /// <summary>
    /// When Any is true, exactly one of Both, OnlyCommittee, OnlyDecision holds.
    /// </summary>
    public bool Both() => CommitteeRole && DecisionRole;
    public bool OnlyCommittee() => CommitteeRole && !DecisionRole;
    public bool OnlyDecision() => !CommitteeRole && DecisionRole;
}
