/*
 * Two enums with identical members, PreSync and PostSync, one for sync types and one for handler
 * types.
 */
namespace Application.Core.Service.Interceptors;

public enum SyncType
{
    PreSync,
    PostSync
}

public enum HandlerType
{
    PreSync,
    PostSync
}
