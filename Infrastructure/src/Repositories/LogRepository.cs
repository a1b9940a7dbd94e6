using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Domain;
using Domain.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Repositories;

/// <summary>
/// The operation log. Reads come from the log list of the shared cache; a new log is stored by a
/// background job in a scope of its own, so the caller neither waits for nor shares its save, and
/// with notifyListeners it then joins the cached list that the log views read.
/// </summary>
internal sealed class LogRepository : ILogRepository
{
    private readonly IAppDbContext _context;
    private readonly ICache _cache;
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly ILogger<LogRepository> _logger;

    public LogRepository(IAppDbContext context, ICache cache, IServiceScopeFactory scopeFactory, ILogger<LogRepository> logger)
    {
        _context = context;
        _cache = cache;
        _scopeFactory = scopeFactory;
        _logger = logger;
    }

    public async Task PopulateCache(CancellationToken cancellationToken)
    {
        var logs = await _context.Logs.AsNoTracking().Include(l => l.ApplicationUser).ToListAsync(cancellationToken);
        lock (_cache.Logs)
        {
            _cache.Logs.Clear();
            _cache.Logs.AddRange(logs);
        }
    }

    /// <summary>
    /// Newest first.
    /// </summary>
    public IEnumerable<Log> GetLogsFromCache(Guid companyId)
    {
        lock (_cache.Logs)
            return _cache.Logs.Where(l => l.CompanyId == companyId).OrderByDescending(l => l.DateTime).ToList();
    }

    public void CreateLogRangeJob(ICollection<Log> logs, bool notifyListeners = true)
        => Enqueue(logs.ToList(), notifyListeners, false, default);

    public void CreateLogJob(Log log, bool notifyListeners = true, bool setImportStatus = false, ImportStatus importStatus = ImportStatus.ChangesDetected)
        => Enqueue([log], notifyListeners, setImportStatus, importStatus);

    private void Enqueue(List<Log> logs, bool notifyListeners, bool setImportStatus, ImportStatus importStatus)
    {
        _ = Task.Run(async () =>
        {
            try
            {
                using var scope = _scopeFactory.CreateScope();
                var context = scope.ServiceProvider.GetRequiredService<IAppDbContext>();
                foreach (var log in logs)
                {
                    // Only the ids are stored; the user and company themselves are not saved again.
                    log.ApplicationUser = null;
                    log.Company = null;
                    context.Logs.Add(log);
                }

                if (setImportStatus)
                {
                    var companyIds = logs.Select(l => l.CompanyId).ToList();
                    foreach (var company in await context.Companies.Where(c => companyIds.Contains(c.Id)).ToListAsync())
                        company.ImportStatus = importStatus;
                }

                await context.SaveChangesAsync();

                if (!notifyListeners)
                    return;

                foreach (var log in logs)
                    log.ApplicationUser = _cache.FindUser(log.ApplicationUserId);
                lock (_cache.Logs)
                    _cache.Logs.AddRange(logs);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Logs were not stored");
            }
        });
    }
}
