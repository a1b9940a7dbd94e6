/*
 * Tracks the live SignalR connections of signed-in users and keeps each one's language. When a
 * client connects, the hub reads its company and user claims, registers a connection record with
 * the shared connection service and sends the login and first messages. On disconnect the record
 * is removed and a logout notice is sent. SetLanguage changes the language on all of the caller's
 * connections in that company and stores it as the user's last used language.
 */
using System.Security.Claims;
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Models;
using Application.Signalr;
using Domain;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.SignalR;
using Application.CaApplication.Common.Extensions;
using Microsoft.EntityFrameworkCore;

namespace Presentation.SignalR;

[Authorize]
public class AppHub : Hub
{
    private readonly IHubConnectionService _service;
    private readonly IAppHubService _hub;
    private readonly ILogger<AppHub> _logger;
    private readonly ICache _cache;
    private readonly IAppDbContext _context;
    private readonly IUnitOfWork _unitOfWork;
    public AppHub(IHubConnectionService service, IAppHubService hub, ILogger<AppHub> logger, ICache cache, IAppDbContext context, IUnitOfWork unitOfWork)
    {
        _service = service;
        _hub = hub;
        _logger = logger;
        _cache = cache;
        _context = context;
        _unitOfWork = unitOfWork;
    }

    [HubMethodName("set-language")]
    public async ValueTask SetLanguage(string language)
    {
        // Both values come from claims of the authenticated user, and each helper throws if its
        // claim is missing.
        var companyId = GetCompanyIdOrThrow();
        var userId = GetUserIdOrThrow();

        if (companyId is null || userId is null)
            return;

        var user = _cache.FindUser(userId);

        // Only this user's connections in this company change, so a user with two open tabs gets
        // both updated.
        var connections = _service.GetConnections(companyId).Where(x => x.UserIdentifier == userId);
        foreach (var connection in connections)
        {
            connection.Language = language;
            // The database is written only when the language differs from the cached value. Saving
            // and then refreshing the cache keeps the two in step.
            if (user.LastUsedLanguage != language)
            {
                ApplicationUser userFromDb = await _context.Users.WithCacheReferences().FirstOrDefaultAsync(x => x.Id == userId);
                userFromDb.LastUsedLanguage = language;
                await _unitOfWork.CompleteAsync();
                _cache.UpdateOrCreateUser(userFromDb);
            }
        }

    }

    public override async Task OnConnectedAsync()
    {

        try
        {

            // The address is null when there is no HTTP context, and it is stored as it is.
            var remoteIp = Context.GetHttpContext()?.Connection.RemoteIpAddress?.ToString();

            var companyId = GetCompanyIdOrThrow();
            var userId = GetUserIdOrThrow();
            if (companyId is not null && userId is not null)
            {
                // If there is no user principal, an empty claim set is stored.
                var newConnection = new HubConnection(Context.ConnectionId, companyId, userId, Context.User?.Claims ?? Array.Empty<Claim>(), remoteIp);
                _service.AddConnection(newConnection);

                // The connection is registered before the login notice and the first message are
                // sent for it.
                await _hub.UserLoggedIn(newConnection, newConnection.CompanyId);
                await _hub.InitialUserHubMessage(newConnection);
            }
        }
        catch (Exception ex)
        {
            // The error is logged, and the base handler still runs below.
            _logger.LogError(ex.ToString());
        }
        await base.OnConnectedAsync();
    }

    public override async Task OnDisconnectedAsync(Exception exception)
    {
        try
        {
            // If nothing is found for this connection id, removal and the logout notice are
            // skipped.
            var c = _service.GetConnection(Context.ConnectionId);
            if (c is not null)
            {
                _service.RemoveConnection(c);
                await _hub.UserLogout(c, c.CompanyId);
            }

        }
        catch (Exception ex)
        {
        }

        await base.OnDisconnectedAsync(exception);
    }

    private string GetCompanyIdOrThrow()
    {
        // Reads the "companyId" claim. It throws NullReferenceException when the claim or the user
        // is absent.
        var companyId = Context.User?.Claims.FirstOrDefault(c => c.Type == "companyId")?.Value;

        if (companyId is null)
            throw new NullReferenceException();

        return companyId;
    }

    private string GetUserIdOrThrow()
    {
        // Reads the "id" claim, with the same rule for a missing value.
        var userId = Context.User?.Claims.FirstOrDefault(c => c.Type == "id")?.Value;

        if (userId is null)
            throw new NullReferenceException();

        return userId;
    }
}
