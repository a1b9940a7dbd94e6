/*
 * One acceptance step for a delegation: its queue type, its acceptance type, a short Order
 * position and whether it is done.
 */
using Domain.Abstractions;

namespace Domain;

public class DelegationAcceptanceQueue : IAcceptanceRoleQueue
{
  public int Id { get; set; }
  public int DelegationId { get; set; }
  public Delegation Delegation { get; set; }
  public bool Done { get; set; }
  public DelegationAcceptanceQueueType QueueType { get; set; }
  public ApplicationAcceptanceType Type { get; set; }
  public short Order { get; set; }
}
