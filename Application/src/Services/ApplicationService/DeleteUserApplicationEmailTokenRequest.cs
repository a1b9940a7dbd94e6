/*
 * Deletes one stored e-mail token. The request, sent through MediatR, reaches the handler, which
 * removes the given entity from the context's token set and saves at once, so each request makes
 * its own save.
 */
using Application.Abstractions;
using Domain;
using MediatR;

namespace Application.Services.ApplicationService;

/// <summary>
/// Removes an e-mail token once it has been used.
/// </summary>
public sealed record DeleteUserApplicationEmailTokenRequest(UserApplicationEmailToken Token) : IRequest;

public sealed class DeleteUserApplicationEmailTokenRequestHandler : IRequestHandler<DeleteUserApplicationEmailTokenRequest>
{
    private readonly IAppDbContext _context;

    public DeleteUserApplicationEmailTokenRequestHandler(IAppDbContext context)
    {
        _context = context;
    }

    public async Task Handle(DeleteUserApplicationEmailTokenRequest request, CancellationToken cancellationToken)
    {
        // Remove only marks the entity for deletion; nothing reaches the database until the save
        // that follows.
        _context.UserApplicationEmailToken.Remove(request.Token);
        await _context.SaveChangesAsync(cancellationToken);
    }
}
