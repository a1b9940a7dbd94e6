namespace Domain;

/// <summary>
/// One step of an application's additional acceptance queue; Order places the step within the
/// queue.
/// </summary>
public class ApplicationAdditionalAcceptanceRoleQueue
{
    public int Id { get; set; }
    public int ApplicationId { get; set; }
    public Application Application { get; set; }
    public int RoleId { get; set; }
    public ApplicationRole Role { get; set; }
    public ApplicationAcceptanceType Type { get; set; }
    public short Order { get; set; }
}
