/*
 * Computes missing pattern period hashes and writes them back. Periods without a hash are streamed
 * untracked and hashed, and the id-to-hash pairs are collected. Only after that read completes are
 * the pairs saved, in batches, through the same context.
 */
using Application.Abstractions;
using Application.CaApplication.PatternPeriods;
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Services;

internal sealed class PatternPeriodService : IPatternPeriodService
{
    private IAppDbContext _context;
    private ILogger<PatternPeriodService> _logger;

    public PatternPeriodService(
        IAppDbContext context,
        ILogger<PatternPeriodService> logger)
    {
        _context = context;
        _logger = logger;
    }

    public async Task CalculatePatternPeriodsHashesAsync(Guid companyId, CancellationToken cancellationToken = default)
    {
        Dictionary<int, int> patternIdHashDictionary = new Dictionary<int, int>();
        await foreach (var pattern in _context.PatternPeriods
            .GetWholePattern()
            .AsNoTracking()
            .Where(x => x.Hash == null)
            .AsAsyncEnumerable()
            .WithCancellation(cancellationToken))
        {
            pattern.CalculateHashFromAggregate();

            if (pattern.Hash is null)
            {
                _logger.LogError("Hash is null for pattern {patternId}", pattern.Id);
                continue;
            }

            patternIdHashDictionary.Add(pattern.Id, pattern.Hash.Value);
        }

        // Batching at 350 bounds the size of each save: 1000 pending hashes become batches of 350,
        // 350 and 300, so three SaveChanges calls.
        foreach (var batch in patternIdHashDictionary.Chunk(350))
        {
            foreach (var (id, hash) in batch)
            {
                // A stub carrying only the key is attached instead of reloading the period, so the
                // save updates the row by its id.
                PatternPeriod pp = new()
                {
                    Id = id,
                };

                _context.PatternPeriods.Attach(pp);

                pp.SetHashManually(hash);
            }

            await _context.SaveChangesAsync(cancellationToken);
            // Clearing drops this batch's stubs so the next save doesn't send them again.
            _context.ChangeTracker.Clear();
        }
    }
}
