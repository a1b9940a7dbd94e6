/*
 * Logs synchronization and operation events per user and company; some members are async, others
 * return void, and AddLogsRange takes Log entries that are already built.
 */
using Domain;
using Domain.Common;
using Microsoft.AspNetCore.SignalR;

namespace Application.Core.Repositories;

public interface ISepLogger
{
    Task StopSynchronization(string userId, Guid companyId, ImportStatus status);
    
    Task ErrorSynchronization(string userId, Guid companyId, string stackTrace);

    /// <summary>
    /// Success takes operationType, source and stackTrace in that order, while Error takes
    /// stackTrace, source and operationType, so the strings are easy to swap.
    /// </summary>
    void Success(string userId, Guid companyId, OperationType operationType, string source, string stackTrace,
        string additionalInfo = null);

    Task Information(string userId, Guid companyId, OperationType operationType, string stackTrace, string signalRMethod = null);
    void Error(string userId, Guid companyId, string stackTrace, string source, OperationType operationType, string additionalInformation = null);
    void AddLogsRange(List<Log> logs);
}
