/*
 * Supplies the generic cache base with everything it needs for Application entities: the name of
 * the cache, a query built by the GetQueryDomain extension, the mapping to ApplicationBase and the
 * Id key. LoadFromModel empties the attachments of each attachment definition and then hands the
 * model to the base loader.
 */
using System.Linq;
using Application.Abstractions;
using Domain;
using Application.Core.Solid.Cache;
using Application.CaApplication.Common.Extensions;
using Microsoft.Extensions.Logging;

namespace Infrastructure.Cache;

internal sealed class ApplicationCacheService : CacheService<Domain.Application, ApplicationBase>
{
    public
        ApplicationCacheService(ILogger<ApplicationCacheService> logger) :
            base(logger)
    {
    }

    protected override string GetCacheName() => "ApplicationCacheService";

    public override IQueryable<Domain.Application> GetQueryDomain(IAppDbContext context)
    {
        return context.Applications.GetQueryDomain();
    }

    /// <summary>
    /// The domain object is handed back as the cache model itself, with no separate field-by-field
    /// model.
    /// </summary>
    protected override ApplicationBase MapToCacheModel(Domain.Application domain) => domain;

    protected override object GetCacheKey(ApplicationBase item) => item.Id;

    public override void LoadFromModel(ApplicationBase cache)
    {
        foreach (var attachmentDefinition in cache.AttachmentDefinitions)
        {
            // The attachment lists are cleared in place before the base call, so the model that
            // reaches the base loader holds definitions without attachments.
            attachmentDefinition.Attachments.Clear();
        }

        base.LoadFromModel(cache);
    }
}
