/*
 * Merges application records that share a name, ignoring a " [Deprecated]" suffix, within the same
 * company. For each such group it picks one surviving application, repoints the user applications
 * of the others to it, and marks the others deprecated. Those others are moved to a fixed-named
 * category when the company has one. Everything is saved in one call at the end, and then the
 * application and user-application caches are reloaded.
 */
using Application.Abstractions;
using Application.Core.Solid.Cache;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Application.CaApplication.Shared.Commands.SharedRemoveWizardApplicationDuplicates
{
    public class SharedRemoveWizardApplicationDuplicatesCommandHandler : IRequestHandler<SharedRemoveWizardApplicationDuplicatesCommand>
    {
        private readonly IAppDbContext _context;
        private readonly ICacheManager _cacheManager;
        private readonly ILogger<SharedRemoveWizardApplicationDuplicatesCommandHandler> _logger;

        public SharedRemoveWizardApplicationDuplicatesCommandHandler(IAppDbContext context, ICacheManager cacheManager, ILogger<SharedRemoveWizardApplicationDuplicatesCommandHandler> logger)
        {
            _context = context;
            _cacheManager = cacheManager;
            _logger = logger;
        }

        public async Task Handle(SharedRemoveWizardApplicationDuplicatesCommand request, CancellationToken cancellationToken)
        {
            // The suffix is stripped in memory after ToListAsync, so "Mail" and "Mail
            // [Deprecated]" in one company fall into the same group.
            var data = (await _context.Applications.Select(x => new { x.Id, Name = x.Name, x.Category.CompanyId, CategoryId = x.Category.Id, x.HrEventDefinitionId }).ToListAsync(cancellationToken))
                .Select(x => new { x.Id, Name = x.Name.Replace(" [Deprecated]", ""), x.CompanyId, x.CategoryId, x.HrEventDefinitionId });
            var duplicates = data.GroupBy(x => new { Name = x.Name, CompanyId = x.CompanyId }).Where(x => x.Count() > 1).ToList();
            _logger.LogWarning("Count of founded duplicates: " + duplicates.Count);
            foreach (var grouping in duplicates)
            {
                var list = grouping.ToList();
                // The survivor is the lowest Id among rows with an HR event definition, or else
                // the lowest Id overall; for Ids 5, 7 (HR) and 9 (HR) it is 7.
                var srcId = list.Any(x => x.HrEventDefinitionId.HasValue) ? list.Where(x => x.HrEventDefinitionId.HasValue).Min(x => x.Id) : list.Min(x => x.Id);
                var duplicateIds = list.Select(x => x.Id).Where(x => x != srcId).ToList();
                var userApps = await _context.UserApplications.Where(x => duplicateIds.Contains(x.ApplicationId)).ToListAsync(cancellationToken);
                foreach (var userApp in userApps)
                {
                    _logger.LogWarning($"Merge user application. Id:{userApp.Id};From:{userApp.ApplicationId};To:{srcId}");
                    // These are only tracked changes until SaveChangesAsync runs after all groups
                    // are processed.
                    userApp.ApplicationId = srcId;
                }

                foreach (var duplicateId in duplicateIds)
                {
                    var application = await _context.Applications.FirstAsync(x => x.Id == duplicateId, cancellationToken);
                    // When the company has no category with this name, the duplicate keeps its
                    // current category.
                    var category = await _context.ApplicationCategories.FirstOrDefaultAsync(x => x.CompanyId == grouping.Key.CompanyId && x.Name == "Wydarzenie z ERP", cancellationToken);
                    if (category != null)
                    {
                        application.CategoryId = category.Id;
                    }

                    // Removing the suffix before appending it keeps it from doubling on names that
                    // already carry it.
                    application.Name = application.Name.Replace(" [Deprecated]", "") + " [Deprecated]";
                    application.HrEventDefinitionId = null;
                }
            }
            await _context.SaveChangesAsync(cancellationToken);
            // The caches are reloaded only after saving, so they are read from the merged data.
            await _cacheManager.ApplicationCache.Load(_context);
            await _cacheManager.UserApplicationCache.Load(_context);
        }
    }
}
