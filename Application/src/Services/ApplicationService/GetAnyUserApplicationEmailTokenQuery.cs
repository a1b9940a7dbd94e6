/*
 * A MediatR query searches the stored e-mail tokens for a row whose fields all equal those of a
 * token the caller supplies. The handler returns the database task directly without awaiting it,
 * and the result is null when no row matches.
 */
using Application.Abstractions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.Services.ApplicationService;

/// <summary>
/// Finds the stored e-mail token that matches the one a confirmation link carries, or null.
/// </summary>
public sealed record GetAnyUserApplicationEmailTokenQuery : IRequest<UserApplicationEmailToken?>
{
    /// <summary>
    /// This must be set, because the handler reads its fields without a null check.
    /// </summary>
    public UserApplicationEmailToken Token { get; init; }
}

public sealed class GetAnyUserApplicationEmailTokenQueryHandler : IRequestHandler<GetAnyUserApplicationEmailTokenQuery, UserApplicationEmailToken?>
{
    private readonly IAppDbContext _context;

    public GetAnyUserApplicationEmailTokenQueryHandler(IAppDbContext context)
    {
        _context = context;
    }

    public Task<UserApplicationEmailToken?> Handle(GetAnyUserApplicationEmailTokenQuery request, CancellationToken cancellationToken)
    {
        var token = request.Token;
        // All seven fields must match. The stored row's key is not compared, so any equal row is
        // returned, and when there are duplicates FirstOrDefault picks one in no defined order. EF
        // Core's default null handling makes a null ValueString match only rows whose ValueString
        // is null.
        return _context.UserApplicationEmailToken
            .FirstOrDefaultAsync(x => x.Token == token.Token
                                      && x.ApplicationUserId == token.ApplicationUserId
                                      && x.CompanyId == token.CompanyId
                                      && x.ApplicationLineId == token.ApplicationLineId
                                      && x.Type == token.Type
                                      && x.ValueBool == token.ValueBool
                                      && x.ValueString == token.ValueString, cancellationToken);
    }
}
