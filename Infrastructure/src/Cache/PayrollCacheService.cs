/*
 * Caches payroll values, keyed by value Id, read straight from the PayrollValues set with no
 * related entities loaded.
 */
using Application.Core.Repositories.Payroll;
using Application.Core.Solid.Cache;
using Domain;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

internal sealed class PayrollCacheService
    : CacheService<PayrollValue, PayrollValueCacheModel>
{
    public PayrollCacheService(ILogger<PayrollCacheService> logger)
        : base(logger)
    {
    }

    protected override string GetCacheName() => "PayrollCacheService";

    public override IQueryable<PayrollValue> GetQueryDomain(Application.Abstractions.IAppDbContext context)
        => context.PayrollValues.AsQueryable();

    /// <summary>
    /// Copies only the value and the foreign-key Ids, so the mapping needs no navigation property
    /// to be loaded.
    /// </summary>
    protected override PayrollValueCacheModel MapToCacheModel(PayrollValue domain)
        => new()
        {
            Id = domain.Id,
            Value = domain.Value,
            CompanyId = domain.CompanyId,
            PeriodId = domain.PeriodId,
            UserId = domain.UserId,
            ComponentModelId = domain.ComponentModelId,
            BasePeriodDateId = domain.BasePeriodDateId,
            PeriodNameDictionaryId = domain.PeriodNameDictionaryId,
            TaxPeriodDateId = domain.TaxPeriodDateId,
            ZusPeriodDateId = domain.ZusPeriodDateId
        };

    protected override object GetCacheKey(PayrollValueCacheModel item) => item.Id;
}
