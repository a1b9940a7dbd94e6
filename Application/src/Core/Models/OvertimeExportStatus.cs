/*
 * Export state of overtime: none, waiting to be sent, exported, or error.
 */
namespace Application.Core.Models;

public enum OvertimeExportStatus
{
    None,
    WaitingToBeSend,
    Exported,
    Error
}
