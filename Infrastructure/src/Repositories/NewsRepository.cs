using Application.Abstractions;
using Application.CaApplication.Abstractions.Access;
using Application.CaApplication.News;
using Application.Signalr;
using Domain;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Infrastructure.Repositories;

/// <summary>
/// The published news of a company with who has seen them, and the unseen-news status pushed to
/// the connected users. The hub is taken from the provider when needed, because the hub service
/// itself reads news through the repository wrapper.
/// </summary>
internal sealed class NewsRepository : INewsRepository
{
    private readonly IAppDbContext _context;
    private readonly IHubConnectionService _hubConnectionService;
    private readonly IAccessService _accessService;
    private readonly IServiceProvider _serviceProvider;

    public NewsRepository(IAppDbContext context, IHubConnectionService hubConnectionService, IAccessService accessService, IServiceProvider serviceProvider)
    {
        _context = context;
        _hubConnectionService = hubConnectionService;
        _accessService = accessService;
        _serviceProvider = serviceProvider;
    }

    public Task<List<News>> AllUnseenNewsAsync(Guid companyId, CancellationToken cancellationToken = default)
        => PublishedNews(companyId).ToListAsync(cancellationToken);

    /// <summary>
    /// Only the user's own watch entries are loaded.
    /// </summary>
    public Task<List<News>> UnseenNewsForUserAsync(string userId, Guid companyId, CancellationToken cancellationToken = default)
        => PublishedNews(companyId, userId).ToListAsync(cancellationToken);

    public async Task UpdateAllUsersStatsAsync(Guid companyId, CancellationToken cancellationToken = default)
    {
        var connections = _hubConnectionService.GetConnections(companyId.ToString()).ToList();
        if (connections.Count == 0)
            return;

        await Hub.SendUnseenNewsStatus(connections, await AllUnseenNewsAsync(companyId, cancellationToken), _accessService);
    }

    public async Task UpdateUserStatsAsync(string userId, Guid companyId, CancellationToken cancellationToken = default)
    {
        var connections = _hubConnectionService.GetAllConnectionsByUserId(companyId.ToString(), userId).ToList();
        if (connections.Count == 0)
            return;

        await Hub.SendUnseenNewsStatus(connections, await UnseenNewsForUserAsync(userId, companyId, cancellationToken), _accessService);
    }

    private IAppHubService Hub => _serviceProvider.GetRequiredService<IAppHubService>();

    /// <summary>
    /// With their watch entries and the access lists that decide who may read them.
    /// </summary>
    private IQueryable<News> PublishedNews(Guid companyId, string userId = null)
        => (userId is null
                ? _context.News.Include(n => n.Watched)
                : _context.News.Include(n => n.Watched.Where(w => w.UserId == userId)))
            .AsNoTracking()
            .AsSplitQuery()
            .Include(n => n.AccessRoles)
            .Include(n => n.AccessGroups)
            .Include(n => n.AccessUsers)
            .Where(n => n.CompanyId == companyId && n.Status == NewsStatus.Published);
}
