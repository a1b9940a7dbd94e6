/*
 * PreProcess and PostProcess both turn their handlers into name and Process pairs and hand them to
 * Run. Run awaits each pair in turn against the parsed company id, logs every result, and folds
 * the results into one.
 */
using Application.Core.Service.Interceptors.Interfaces;
using Domain;
using Microsoft.Extensions.Logging;

namespace Infrastructure.ErpSynchronization;

/// <summary>
/// Runs every registered pre- or post-synchronization handler for the company, each even when an
/// earlier one failed; the run succeeds when all of them do, and its message joins theirs.
/// </summary>
internal sealed class ErpSyncInterceptor : IErpSyncInterceptor
{
    private readonly IEnumerable<IPreSyncHandler> _preSyncHandlers;
    private readonly IEnumerable<IPostSyncHandler> _postSyncHandlers;
    private readonly ILogger<ErpSyncInterceptor> _logger;

    public ErpSyncInterceptor(IEnumerable<IPreSyncHandler> preSyncHandlers, IEnumerable<IPostSyncHandler> postSyncHandlers, ILogger<ErpSyncInterceptor> logger)
    {
        _preSyncHandlers = preSyncHandlers;
        _postSyncHandlers = postSyncHandlers;
        _logger = logger;
    }

    public Task<SyncInterceptorResult> PreProcess(string companyId, string userId)
        => Run(_preSyncHandlers.Select(h => (h.HandlerName, (Func<Guid, Task<SyncHandlerResult>>)h.Process)), companyId, userId);

    public Task<SyncInterceptorResult> PostProcess(string companyId, string userId)
        => Run(_postSyncHandlers.Select(h => (h.HandlerName, (Func<Guid, Task<SyncHandlerResult>>)h.Process)), companyId, userId);

    private async Task<SyncInterceptorResult> Run(IEnumerable<(string Name, Func<Guid, Task<SyncHandlerResult>> Process)> handlers, string companyId, string userId)
    {
        // A company id that is not a GUID throws FormatException here, before any handler runs.
        // The user id is only written to the log.
        var id = Guid.Parse(companyId);
        var success = true;
        var messages = new List<string>();
        foreach (var (name, process) in handlers)
        {
            var result = await process(id);
            // Handlers run one after another in the order the injected sequence gives them. Once
            // any handler fails, &= keeps success false. Example: results true, false, true give
            // false with three messages.
            success &= result.IsSuccess;
            messages.Add($"{name}: {result.Message}");
            _logger.LogInformation("{Handler} for company {CompanyId} (user {UserId}): {Message}", name, companyId, userId, result.Message);
        }

        // With no handlers registered, the result is a success with an empty message.
        return new SyncInterceptorResult { IsSuccess = success, OverallMessage = string.Join("; ", messages) };
    }
}
