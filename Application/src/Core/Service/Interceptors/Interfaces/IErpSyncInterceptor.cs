/*
 * Hooks before and after synchronization, each returning SyncInterceptorResult; the company id
 * here is a string, not a Guid.
 */
using Domain;

namespace Application.Core.Service.Interceptors.Interfaces;

public interface IErpSyncInterceptor
{
    Task<SyncInterceptorResult> PreProcess(string companyId, string userId);

    Task<SyncInterceptorResult> PostProcess(string companyId, string userId);
}
