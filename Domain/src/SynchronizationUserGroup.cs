/*
 * Holds one user's entry in an imported group: the user's foreign id, optional manager and deputy
 * foreign ids, and manager and employee flags.
 */
namespace Domain;

public class SynchronizationUserGroup
{
    public int ForeignId { get; set; }
    public int? ManagerForeignId { get; set; }
    public int? DeputyForeignId { get; set; }
    public bool IsManager { get; set; }
    public bool IsEmployee { get; set; }

    public override string ToString() =>
        $"Id: {ForeignId}, ManagerId: {ManagerForeignId}, DeputyId: {DeputyForeignId}, IsManager: {IsManager}, IsEmployee: {IsEmployee}.";
}
