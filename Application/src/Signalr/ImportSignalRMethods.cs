namespace Application.Signalr;

/// <summary>
/// Client methods the hub calls about an import or synchronization run.
/// </summary>
public static class ImportSignalRMethods
{
    public const string StopSynchronization = "stopSynchronization";
}
