/*
 * Authenticates requests by a node identifier header: a parsable GUID that matches a stored broker
 * client yields a principal carrying that client's company id. Requests without the header are
 * left to other schemes.
 */
using Application.Abstractions;
using Domain.Broker;

using Microsoft.AspNetCore.Authentication;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Security.Claims;
using System.Text.Encodings.Web;

namespace Application.CaInfrastructure.Auth.Schemes;

public class BrokerApiKeysOptions : AuthenticationSchemeOptions { }
public sealed class BrokerApiKeysHandler : AuthenticationHandler<BrokerApiKeysOptions>
{
    private readonly IAppDbContext _context;
    public const string SchemeName = "BrokerApiKey";

    public BrokerApiKeysHandler(
        IOptionsMonitor<BrokerApiKeysOptions> opt,
        ILoggerFactory logger,
        UrlEncoder encoder,
        IAppDbContext context) : base(opt, logger, encoder) => _context = context;

    protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        // A missing header returns NoResult rather than Fail, so other authentication schemes can
        // still handle the request.
        if (!Request.Headers.TryGetValue("X-Api-NodeId", out var appIdStr))
        {
            return AuthenticateResult.NoResult();
        }

        // A malformed id and an unknown id fail with the same message.
        if (!Guid.TryParse((string)appIdStr, out var nodeId))
        {
            return AuthenticateResult.Fail("Invalid API credentials");
        }
        // Looks up the broker client with this node id once per request.
        BrokerClient? client = await _context.BrokerClients.FirstOrDefaultAsync(x => x.NodeId == nodeId);
        if (client is null)
        {
            return AuthenticateResult.Fail("Invalid API credentials");
        }

        // Claims carry the client's company id and a fixed provider value that later code can
        // match on.
        var claims = new[]
        {
            new Claim("companyId", client.CompanyId.ToString()),
            new Claim("provider", "ep-broker")
        };

        var identity = new ClaimsIdentity(claims, SchemeName);
        var tkt = new AuthenticationTicket(new ClaimsPrincipal(identity), SchemeName);
        return AuthenticateResult.Success(tkt);
    }
}
