/*
 * Contract for computing the pattern period hashes of one company asynchronously.
 */
namespace Application.CaApplication.PatternPeriods;

public interface IPatternPeriodService
{
    Task CalculatePatternPeriodsHashesAsync(Guid companyId, CancellationToken cancellationToken = default);
}
