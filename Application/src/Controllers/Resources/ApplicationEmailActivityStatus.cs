namespace Application.Controllers.Resources;

/// <summary>
/// Where an e-mail of the queue stands: waiting to be sent, sent, or failed with an error.
/// </summary>
public enum ApplicationEmailActivityStatus
{
    InQueue,
    Send,
    Failed
}
