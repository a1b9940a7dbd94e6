/*
 * Builds one night-hours configuration entry per company by projecting each company row straight
 * into its cache model inside the database query. GetQueryDomain supplies the full company set,
 * and the SelectQuery mode set in the constructor pairs with the GetQuerySelectOnly projection.
 * Entries are keyed by company id.
 */
using System.Linq;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core.Solid.Cache;
using Application.Core.Solid.NightHours;
using Domain;
using static Domain.Helpers.Constants;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

/// <summary>
/// Caches one night-hours configuration per company, keyed by CompanyId, projected directly in the
/// database query.
/// </summary>
internal sealed class NightHoursConfigurationCacheService : CacheService<Company, NightHoursConfigurationCacheModel>
{
    public NightHoursConfigurationCacheService(ILogger<NightHoursConfigurationCacheService> logger) : base(logger)
    {
        CacheQueryType = CacheQueryType.SelectQuery;
    }

    protected override IQueryable<NightHoursConfigurationCacheModel> GetQuerySelectOnly(IQueryable<Company> query)
    {
        // A null NightHourStart or NightHourEnd falls back to the constant default, so every
        // cached model carries a complete night window.
        return query.Select(
            company => new NightHoursConfigurationCacheModel
            {
                CompanyId = company.Id,
                Start = company.NightHourStart ?? NightDefaults.DefaultNightHourStart,
                End = company.NightHourEnd ?? NightDefaults.DefaultNightHourEnd,
                ExportType = company.NightHoursExportType,
                DefinitionElementConfig = new HrElementDefinitionResource
                {
                    DefinitionElementId = company.NightHourExportElementId,
                    DefinitionParentId = company.NightHourExportParentId
                }
            }
        );
    }

    protected override string GetCacheName()
    {
        return nameof(NightHoursConfigurationCacheService);
    }

    protected override object GetCacheKey(NightHoursConfigurationCacheModel item)
    {
        // Keying by CompanyId gives at most one entry per company.
        return item.CompanyId;
    }

    public override IQueryable<Company> GetQueryDomain(IAppDbContext context)
    {
        // No filter is applied, so every company gets an entry, even one with no night settings of
        // its own.
        return context.Companies.AsQueryable();
    }
}
