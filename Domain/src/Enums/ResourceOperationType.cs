/*
 * Resource operation kinds numbered 0–6; Edit is 5, not 1.
 */
namespace Domain.Enums;

public enum ResourceOperationType
{
    Create,
    Add,
    Remove,
    TransferToWorker,
    TransferFromWorker,
    Edit,
    Outcome,
}
