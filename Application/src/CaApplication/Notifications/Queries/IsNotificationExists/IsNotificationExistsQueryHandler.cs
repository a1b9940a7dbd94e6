/*
 * Answers whether a notification already exists for a given user, company, module, provider and
 * content text, returning true when at least one stored notification matches all five.
 */
using Application.Abstractions;
using Application.Core.Exceptions;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.Notifications.Queries.IsNotificationExists;

public class IsNotificationExistsQueryHandler : IRequestHandler<IsNotificationExistsQuery, bool>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public IsNotificationExistsQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<bool> Handle(IsNotificationExistsQuery request, CancellationToken cancellationToken)
    {
        // The explicit CompanyId wins over the current user's; if both are null, a SepException is
        // thrown instead of querying without a company filter.
        var companyId = request.CompanyId ?? _currentUserService.CompanyId ??
                        throw new SepException("CompanyId cannot be null.");
        return await _context.Notifications.AnyAsync(
            x => x.UserId == request.UserId && x.CompanyId == companyId &&
                 x.Module == request.Module && x.Provider == request.Provider && x.Content.Content == request.Content,
            cancellationToken);
    }
}
