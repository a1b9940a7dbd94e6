/*
 * Holds one queued acceptance step for a user application: its type, its position in the sequence,
 * and whether it is done.
 */
using Domain.Abstractions;

namespace Domain.UserApplications;

public class UserApplicationAcceptanceQueue : IAcceptanceQueue
{
    public int Id { get; set; }

    public int ApplicationId { get; set; }
    public UserApplication Application { get; set; }


    /// <inheritdoc />
    public bool Done { get; set; }
    
    /// <inheritdoc />
    public ApplicationAcceptanceType Type { get; set; }
    
    /// <inheritdoc />
    public short Order { get; set; }
}
