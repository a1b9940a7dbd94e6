/*
 * Marks every published news item of the current user's company as watched by that user. It adds a
 * NewsWatched entry where none exists and resets the new-comment counter on an existing one. After
 * saving, it sends the updated unseen-news status to the user's hub connections.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using Domain.Abstractions;
using Domain.Enums;
using Application.Signalr;
using Application.Abstractions;
using Application.CaApplication.Abstractions.Access;

namespace Application.CaApplication.News.Commands;

public sealed class SetAllNewsAsWatchedCommand : IRequest
{
    /// <summary>
    /// The private constructor leaves Instance as the only way to obtain the command, which carries
    /// no data.
    /// </summary>
    private SetAllNewsAsWatchedCommand() { }

    private static readonly SetAllNewsAsWatchedCommand DefaultInstance = new();
    public static readonly SetAllNewsAsWatchedCommand Instance = DefaultInstance;
}

public sealed class SetAllNewsAsWatchedCommandHandler : IRequestHandler<SetAllNewsAsWatchedCommand>
{
    private readonly ICurrentUserService _currentUserService;
    private readonly IAppDbContext _context;
    private readonly IHubConnectionService _hubConnectionService;
    private readonly IAccessService _accessService;
    private readonly IAppHubService _appHubService;
    private readonly IDateTime _dateTime;

    public SetAllNewsAsWatchedCommandHandler(ICurrentUserService currentUserService, IAppDbContext context, IHubConnectionService hubConnectionService, IAccessService accessService, IAppHubService appHubService, IDateTime dateTime)
    {
        _currentUserService = currentUserService;
        _context = context;
        _hubConnectionService = hubConnectionService;
        _accessService = accessService;
        _appHubService = appHubService;
        _dateTime = dateTime;
    }

    public async Task Handle(SetAllNewsAsWatchedCommand command, CancellationToken cancellationToken)
    {
        var companyId = _currentUserService.GetCompanyIdOrThrow();
        var userId = _currentUserService.GetUserIdOrThrow();
        var now = _dateTime.Now;

        // The filtered Include loads only this user's watched entries, so Watched.Count below
        // reflects this user alone.
        var publishedNews = await _context.News
            .Include(x => x.Watched.Where(w => w.UserId == userId))
            .Where(x => x.CompanyId == companyId && x.Status == NewsStatus.Published)
            .ToListAsync(cancellationToken);

        foreach (var news in publishedNews)
        {
            // An existing entry has only its counter reset, and LastWatched is left unchanged. A
            // new entry gets LastWatched set to the current time.
            if (news.Watched.Count != 0)
            {
                news.Watched.First().NewCommentsToSee = 0;
            }
            else
            {
                news.Watched.Add(new Domain.NewsWatched()
                {
                    UserId = userId,
                    LastWatched = now
                });
            }

        }

        await _context.SaveChangesAsync(cancellationToken);
        // Hub connections are looked up by the company id as a string together with the user id.
        var hubConnections = _hubConnectionService.GetAllConnectionsByUserId(companyId.ToString(), userId);
        // The notification runs after SaveChangesAsync and uses the same loaded list, whose
        // Watched collections already contain the changes.
        await _appHubService.SendUnseenNewsStatus(hubConnections, publishedNews, _accessService);
    }
}
