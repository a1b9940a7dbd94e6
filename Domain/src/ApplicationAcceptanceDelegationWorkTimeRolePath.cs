using Domain.Abstractions;

namespace Domain;

/// <summary>
/// One role of an application's work-time acceptance path, processed in Order.
/// </summary>
public class ApplicationAcceptanceDelegationWorkTimeRolePath : IApplicationAcceptanceRolePath
{
    public int ApplicationId { get; set; }
    public Application Application { get; set; }

    public int RoleId { get; set; }
    public ApplicationRole Role { get; set; }

    public int Order { get; set; }
}
