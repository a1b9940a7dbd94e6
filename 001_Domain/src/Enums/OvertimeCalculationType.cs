namespace Domain.Enums;

/// <summary>
/// Whether overtime comes from default rules or from user applications.
/// </summary>
public enum OvertimeCalculationType
{
    Default,
    UserApplications
}
