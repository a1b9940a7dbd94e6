/*
 * Contract for one acceptance step: its id, a done flag, an acceptance type and a position.
 */
namespace Domain.Abstractions
{
    public interface IAcceptanceQueue
    {
        int Id { get; set; }
        bool Done { get; set; }
        public ApplicationAcceptanceType Type { get; set; }
        short Order { get; set; }
    }
}
