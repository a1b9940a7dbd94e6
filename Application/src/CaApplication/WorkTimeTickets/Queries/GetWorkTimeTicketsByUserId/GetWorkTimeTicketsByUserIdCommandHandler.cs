/*
 * Returns the tickets recorded on one day for the card that a given user held on that day. The
 * card id is not stored on the user directly. Instead, the company's HR component whose name
 * matches the user-card element name is looked up, and that component's value for the day is read
 * from the cached user. Tickets are then matched by company, card id and calendar date, and
 * projected to display briefs.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.CaDomain.Common.Extensions;
using Application.Core.Container;
using Application.DomainExtensions;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimeTickets.Queries.GetWorkTimeTicketsByUserId;

public class GetWorkTimeTicketsByUserIdCommandHandler : IRequestHandler<GetWorkTimeTicketsByUserIdCommand, ICollection<GetWorkTimeTicketsByUserIdBrief>>
{
    private readonly ICache _userCache;
    private readonly IAppDbContext _appDbContext;
    private readonly ICurrentUserService _currentUserService;

    public GetWorkTimeTicketsByUserIdCommandHandler(ICache userCache, IAppDbContext appDbContext,
        ICurrentUserService currentUserService)
    {
        _userCache = userCache;
        _appDbContext = appDbContext;
        _currentUserService = currentUserService;
    }

    public async Task<ICollection<GetWorkTimeTicketsByUserIdBrief>> Handle(GetWorkTimeTicketsByUserIdCommand request,
        CancellationToken cancellationToken)
    {
        // Each null-forgiving Value throws InvalidOperationException if its nullable is empty:
        // here when there is no company, and on the next line when Day does not parse.
        var companyId = _currentUserService.CompanyId!.Value;
        var day = request.Day.ToDateTime("yyyy-MM-dd")!.Value;

        // Only Id and Name are fetched. The first component whose Name matches through SQL LIKE is
        // taken, so any wildcard characters in the element name act as patterns.
        var userCardHrModel = await _appDbContext.HrComponents
            .Where(x => x.CompanyId == companyId)
            .Select(c => new { c.Id, c.Name })
            .FirstOrDefaultAsync(c => EF.Functions.Like(c.Name, Constants.HrElements.UserCardElementName()), cancellationToken);

        // Without this component no card id can be resolved, so the request fails instead of
        // returning an empty list.
        if (userCardHrModel == null)
            throw new NotFoundException(nameof(userCardHrModel), Constants.HrElements.UserCardElementName());

        var user = _userCache.Find(request.UserId);
        var cardId = user.TryGetHrValue(day, userCardHrModel.Id, null, null);

        // No card value for that day means no ticket can match, so an empty list is returned
        // without querying tickets.
        if (string.IsNullOrWhiteSpace(cardId))
            return new List<GetWorkTimeTicketsByUserIdBrief>();

        // Compares only the date part of each ticket's DateTime with day, so a ticket at any time
        // on that day matches. No ordering is applied.
        return await _appDbContext.WorkTimeTickets
            .Where(x => x.CompanyId == companyId)
            .Where(x => x.CardId == cardId)
            .Where(x => x.DateTime.Date == day)
            .Select(x => new GetWorkTimeTicketsByUserIdBrief
            {
                Type = x.Type.WorkTimeTicketTypeToI18N(),
                DateTime = x.DateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                CreatedDate = x.Created.ToString("yyyy-MM-dd HH:mm:ss"),
                CardId = x.CardId
            })
            .ToListAsync(cancellationToken);
    }
}
