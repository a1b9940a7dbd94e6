namespace Application.Core.Service.Interceptors.Interfaces;

/// <summary>
/// Outcome of all handlers of one synchronization phase; successful when every handler was.
/// </summary>
public class SyncInterceptorResult
{
    public bool IsSuccess { get; set; }
    public string OverallMessage { get; set; }
}
