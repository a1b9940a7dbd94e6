using Domain.Abstractions;

namespace Domain;

/// <summary>
/// One step of an HR item's acceptance queue.
/// </summary>
public class UserApplicationHrItemAcceptanceQueue : IAcceptanceQueue
{
    public int Id { get; set; }
    public bool Done { get; set; }
    public ApplicationAcceptanceType Type { get; set; }
    public short Order { get; set; }
    public int? RoleId { get; set; }

    public int UserApplicationHrItemId { get; set; }
    public UserApplicationHrItem UserApplicationHrItem { get; set; }
}
