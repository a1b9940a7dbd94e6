/*
 * Contract for logs: populating a cache, reading cached logs per company, and creating single or
 * ranged log jobs, with listener notification on by default and optional import status setting.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Domain;
using Domain.Common;
using System;

namespace Application.Core
{
    public interface ILogRepository
    {
        Task PopulateCache(CancellationToken cancellationToken);
        IEnumerable<Domain.Log> GetLogsFromCache(Guid companyId);
        void CreateLogRangeJob(ICollection<Domain.Log> logs, bool notifyListeners = true);
        void CreateLogJob(Domain.Log log, bool notifyListeners = true, bool setImportStatus = false, ImportStatus importStatus = ImportStatus.ChangesDetected);
    }
}
