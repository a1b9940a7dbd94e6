/*
 * Describes one acceptance queue step for a settlement HR item: its acceptance type, position, and
 * whether it is done.
 */
using Domain;
using Domain.Abstractions;

namespace Application.Core.Repositories.Settlement;

public class SettlementHrItemAcceptanceQueue : IAcceptanceQueue
{
    public int Id { get; set; }
    public bool Done { get; set; }
    public ApplicationAcceptanceType Type { get; set; }
    public short Order { get; set; }
}
