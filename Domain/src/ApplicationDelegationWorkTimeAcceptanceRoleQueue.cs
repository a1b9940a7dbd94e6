/*
 * Each row pairs an application with an acceptance type and a short Order position within that
 * application.
 */
namespace Domain;

public class ApplicationDelegationWorkTimeAcceptanceRoleQueue
{
    public int Id { get; set; }
    public int ApplicationId { get; set; }
    public Application Application { get; set; }
    public ApplicationAcceptanceType Type { get; set; }
    public short Order { get; set; }

}
