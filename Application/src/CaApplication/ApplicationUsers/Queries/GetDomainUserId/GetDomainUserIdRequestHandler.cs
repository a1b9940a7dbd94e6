/*
 * Resolves a domain login to a user id by building an uppercase DOMAIN\USERNAME key, reading the
 * first user whose stored domain user equals it, logging a match, and returning its id.
 */
using Application.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Linq.Expressions;

namespace Application.CaApplication.ApplicationUsers.Queries.GetDomainUserId;

public class GetDomainUserIdRequestHandler : IRequestHandler<GetDomainUserIdQuery, string>
{
    private readonly IAppDbContext _context;
    private readonly ILogger<GetDomainUserIdQuery> _logger;

    public GetDomainUserIdRequestHandler(IAppDbContext context, ILogger<GetDomainUserIdQuery> logger)
    {
        _context = context;
        _logger = logger;
    }

    public async Task<string> Handle(GetDomainUserIdQuery request, CancellationToken cancellationToken)
    {
        var domain = request.Domain.Trim();
        var username = request.Username.Trim();
        // Example: Domain " corp " and Username "jdoe " become "CORP\JDOE", with a single
        // backslash as the separator.
        var domainAlignLeft = $"{domain}\\{username}".ToUpper();
        
        // A read-only lookup that projects only three columns, so whole user rows are not loaded,
        // and the equality test is part of the database query.
        var user = await _context.Users
            .AsNoTracking()
            .Where(x => x.DomainUser != null)
            .Select(x => new
            {
                x.Id,
                x.DomainUser,
                x.DisplayName
            })
            .FirstOrDefaultAsync(x => 
                x.DomainUser == domainAlignLeft,
                cancellationToken);

        if (user != null)
        {
            _logger.LogInformation("User {Id} ({DisplayName}) was found.", user.Id, user.DisplayName);
        }
        
        // Null when no user matched, in which case nothing is logged.
        return user?.Id; 
    }
}
