/*
 * Caches exported night-hour records keyed by Id, filling the cache models directly from a
 * projection over WorkTimeExportedNightHours instead of mapping loaded entities.
 */
using Application.Abstractions;
using Application.Core.Solid.Cache;
using Application.Core.Solid.NightHours;
using Domain.WorkTimes;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

internal sealed class ExportedNightHoursCacheService
    : CacheService<WorkTimeExportedNightHours, ExportedNightHoursCacheModel>
{
    public ExportedNightHoursCacheService(ILogger<ExportedNightHoursCacheService> logger) : base(logger)
    {
        // SelectQuery makes the base class use GetQuerySelectOnly, so no MapToCacheModel override
        // is needed.
        CacheQueryType = CacheQueryType.SelectQuery;
    }

    protected override string GetCacheName() => nameof(ExportedNightHoursCacheService);

    protected override object GetCacheKey(ExportedNightHoursCacheModel item) => item.Id;

    public override IQueryable<WorkTimeExportedNightHours> GetQueryDomain(IAppDbContext context) =>
        context.WorkTimeExportedNightHours.AsQueryable();

    /// <summary>
    /// The Select stays part of the IQueryable, so only these six values are read per row. A field
    /// added to ExportedNightHoursCacheModel stays at its default unless it is assigned here.
    /// </summary>
    protected override IQueryable<ExportedNightHoursCacheModel> GetQuerySelectOnly(
        IQueryable<WorkTimeExportedNightHours> query) => query.Select(c
        => new ExportedNightHoursCacheModel
        {
            Id = c.Id,
            ExportedHours = c.ExportedHours,
            ExportedDateEnd = c.ExportedDateEnd,
            ExportedDateStart = c.ExportedDateStart,
            WorkTimeId = c.WorkTimeId,
            CreatedDate = c.CreatedDate,
        });
}
