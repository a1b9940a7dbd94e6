/*
 * A named handler that processes one company before synchronization and returns SyncHandlerResult.
 */
using Domain;

namespace Application.Core.Service.Interceptors.Interfaces;

public interface IPreSyncHandler
{
    Task<SyncHandlerResult> Process(Guid companyId);

    string HandlerName { get; }
}
