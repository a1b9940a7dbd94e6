/*
 * Carries a handler's success flag and message. Only PostSyncSuccess sets HandlerType, so results
 * from Success and Failure leave it null.
 */
namespace Application.Core.Service.Interceptors.Interfaces;

/// <summary>
/// Outcome of one pre- or post-synchronization handler.
/// </summary>
public class SyncHandlerResult
{
    public bool IsSuccess { get; init; }
    public string Message { get; init; }
    public HandlerType? HandlerType { get; init; }

    public static SyncHandlerResult Success(string message) => new() { IsSuccess = true, Message = message };

    public static SyncHandlerResult PostSyncSuccess(string message) => new() { IsSuccess = true, Message = message, HandlerType = Interceptors.HandlerType.PostSync };

    public static SyncHandlerResult Failure(string message) => new() { IsSuccess = false, Message = message };
}
