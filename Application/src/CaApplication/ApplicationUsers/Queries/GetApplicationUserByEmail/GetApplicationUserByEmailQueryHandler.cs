/*
 * Resolves an email to one application user id, matching case-insensitively by upper-casing both
 * the input and the stored values. Company memberships are searched first, and the Users table's
 * DomainUser field is only a fallback. The validator declares that the query's email must be
 * non-null and well formed.
 */
using Application.Abstractions;
using FluentValidation;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Text.Json.Serialization;

namespace Application.CaApplication.ApplicationUsers.Queries.GetApplicationUserByEmail;

public class GetApplicationUserByEmailQueryHandler : IRequestHandler<GetApplicationUserByEmailQuery, string>
{
    private readonly IAppDbContext _context;

    public GetApplicationUserByEmailQueryHandler(IAppDbContext context)
    {
        this._context = context;
    }

    public async Task<string> Handle(GetApplicationUserByEmailQuery request, CancellationToken cancellationToken)
    {
        var email = request.Email.ToUpper();

        var userIds = await _context.ApplicationUserCompany.AsNoTracking()
                .Where(x=>x.Email != null && x.Email.ToUpper() == email)
                .Select(x => x.ApplicationUserId).Distinct()
                .ToListAsync(cancellationToken);

        // With no matching membership, the first user whose DomainUser equals the email is used,
        // and the result is null if there is none.
        if (userIds.Count == 0)
        {
            return (await _context.Users.FirstOrDefaultAsync(x => x.DomainUser.ToUpper() == email, cancellationToken))?.Id;

        }

        // Distinct makes several memberships of one user count once, while two different users
        // make the email ambiguous and give null.
        if (userIds.Count == 1)
        {
            return userIds[0];
        }

        return null;
    }
}

public class GetApplicationUserByEmailQueryValidator : AbstractValidator<GetApplicationUserByEmailQuery>
{
    public GetApplicationUserByEmailQueryValidator()
    {
        RuleFor(x => x.Email)
            .NotNull()
            .EmailAddress().WithMessage("Email is required");
    }
}
