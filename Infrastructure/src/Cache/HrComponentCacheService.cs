/*
 * Caches HR components keyed by Id. GetQueryDomain supplies the component query with attributes,
 * parents and roles included. MapToCacheModel turns each entity into an HrComponentCacheModel
 * through HrComponentCacheModelMapper.
 */
using System.Linq;
using Application.Abstractions;
using Application.Core.Repositories.Calendar;
using Application.Core.Solid.Cache;
using Application.Core.Solid.HrComponent;
using Application.Core.Solid.NightHours;
using Domain;
using Domain.Common;
using Domain.Helpers;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

internal sealed class HrComponentCacheService : CacheService<HrComponentModel, HrComponentCacheModel>
{
    public HrComponentCacheService(ILogger<HrComponentCacheService> logger) : base(logger)
    {
        CacheQueryType = CacheQueryType.IncludeAll;
    }

    protected override HrComponentCacheModel MapToCacheModel(HrComponentModel domain)
    {
        var cacheModel = HrComponentCacheModelMapper.ToCacheModel(domain);
        // The as-cast yields null, not an exception, if the mapper returns some other model type.
        return cacheModel as HrComponentCacheModel;
    }

    protected override string GetCacheName()
    {
        // The class name doubles as the cache name, so renaming the class renames the cache.
        return nameof(HrComponentCacheService);
    }

    protected override object GetCacheKey(HrComponentCacheModel item)
    {
        return item.Id;
    }

    public override IQueryable<HrComponentModel> GetQueryDomain(IAppDbContext context)
    {
        // Attributes (with each linked attribute, whose ElementId the mapper reads), Parents and
        // Roles are eagerly included so the mapper sees them; dropping an Include leaves that
        // collection unloaded.
        return context.HrComponents
            .Include(x => x.Attributes).ThenInclude(x => x.Attribute)
            .Include(x => x.Parents)
            .Include(x => x.Roles)
            .AsQueryable();
    }
}
