using Application.Abstractions;
using Application.Core.Exceptions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationUsersCompany.Queries;

/// <summary>
/// Returns the domain sign-in name ("DOMAIN\user") stored for the user with the e-mail address;
/// an address without one is refused.
/// </summary>
public class GetDomainByEmailQueryHandler : IRequestHandler<GetDomainByEmailQuery, string>
{
    private readonly IAppDbContext _context;

    public GetDomainByEmailQueryHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task<string> Handle(GetDomainByEmailQuery request, CancellationToken cancellationToken)
    {
        var email = request.Email.Trim().ToUpperInvariant();

        var domainUser = await _context.Users
            .AsNoTracking()
            .Where(x => x.NormalizedEmail == email && x.DomainUser != null)
            .Select(x => x.DomainUser)
            .FirstOrDefaultAsync(cancellationToken);

        if (string.IsNullOrWhiteSpace(domainUser) || !domainUser.Contains('\\'))
            throw new SepException("Domain user not found");

        return domainUser;
    }
}
