/*
 * A named handler that processes one company after synchronization and returns SyncHandlerResult.
 */
using Domain;

namespace Application.Core.Service.Interceptors.Interfaces;

public interface IPostSyncHandler
{
    Task<SyncHandlerResult> Process(Guid companyId);

    string HandlerName { get; }
}
