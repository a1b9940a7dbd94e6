/*
 * Contract for one acceptance step that also records its queue type, work time or delegations.
 */
namespace Domain.Abstractions
{
    public interface IAcceptanceRoleQueue
    {
        int Id { get; set; }
        short Order { get; set; }

        ApplicationAcceptanceType Type { get; set; }
        bool Done { get; set; }

        DelegationAcceptanceQueueType QueueType { get; set; }
    }
}
