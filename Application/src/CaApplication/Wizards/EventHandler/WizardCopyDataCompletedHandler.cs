/*
 * Handles the notice that wizard data copying has finished. It logs the event and asks the cache
 * manager to reload the load, licensed-module and image caches, passing a cutoff one hour back. It
 * then refreshes the user cache for each company in the notice. For every company id, structure
 * and contact-module info is read from the repository and stored in the user cache under that id's
 * string form.
 */
using Application.Abstractions;
using Application.Core;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Domain.Wizards;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Wizards.EventHandler;

public class WizardCopyDataCompletedHandler : INotificationHandler<WizardCopyDataCompletedEvent>
{
    private readonly ILogger<WizardCopyDataCompletedHandler> _logger;
    private readonly ICacheManager _cacheManager;
    private readonly ICompanyRepository _companyRepository;
    private readonly ICache _userCache;
    private readonly IAppDbContext _context;


    public WizardCopyDataCompletedHandler(ILogger<WizardCopyDataCompletedHandler> logger, ICacheManager cacheManager, ICompanyRepository companyRepository, ICache userCache, IAppDbContext context)
    {
        _logger = logger;
        _cacheManager = cacheManager;
        _companyRepository = companyRepository;
        _userCache = userCache;
        _context = context;
    }
    public async Task Handle(WizardCopyDataCompletedEvent notification, CancellationToken cancellationToken)
    {
        _logger.LogInformation("SEP Domain Event: {DomainEvent}", notification.GetType().Name);

        // The cutoff is taken from local time, not UTC. So a run at 14:30 passes 13:30 to
        // ReloadCache.
        var date = DateTime.Now.AddHours(-1);
        await _cacheManager.ReloadCache(_context, date,
            CacheType.Load,
            CacheType.LicensedModules,
            CacheType.ImageCache);

        // Companies are handled one at a time, each awaiting its repository call. With an empty id
        // list, only the cache reload runs.
        foreach (var companyId in notification.CompanyIds)
        {
            var infoStructureAndContacModule = await _companyRepository.GetInfoStructureAndContacModule(companyId.ToString());
            _userCache.FillStructureAndContactModule(companyId.ToString(), infoStructureAndContacModule);
        }
    }
}
