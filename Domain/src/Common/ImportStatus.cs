/*
 * Import outcomes and states; Success is 0, so default(T) reads as Success.
 */
namespace Domain.Common;

public enum ImportStatus
{
    Success,
    Warning,
    Error,
    MustBeImported,
    ChangesDetected,
    InProgress,
    Stop,
    Waiting,
}
