/*
 * Lists the current company's tickets created after a given start date, newest first, as display
 * strings. The start date string is parsed with the yyyy-MM-dd pattern, and rows are filtered on
 * their Created timestamp and their company. Each row is projected to a WorkTimeTicketBrief with
 * localized type text and both timestamps formatted as yyyy-MM-dd HH:mm:ss.
 */
using Application.Abstractions;
using Application.CaDomain.Common.Extensions;
using Domain.Helpers;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.WorkTimeTickets.Queries.GetWorkTimeTickets;

public class GetWorkTimeTicketsQueryHandler : IRequestHandler<GetWorkTimeTicketsQuery,
    ICollection<WorkTimeTicketBrief>>
{
    private readonly IAppDbContext _context;
    private readonly ICurrentUserService _currentUserService;

    public GetWorkTimeTicketsQueryHandler(IAppDbContext context, ICurrentUserService currentUserService)
    {
        _context = context;
        _currentUserService = currentUserService;
    }

    public async Task<ICollection<WorkTimeTicketBrief>> Handle(GetWorkTimeTicketsQuery request,
        CancellationToken cancellationToken)
    {
        // Uses the same pattern that the companion validator checks, so a request that passed
        // validation parses here.
        var startDate = request.StartDate.ToDateTime("yyyy-MM-dd");

        // Filters on Created, when the row was recorded, not on the ticket's own DateTime. The
        // comparison is strict, so a row created exactly at startDate is left out.
        return await _context.WorkTimeTickets
            .Where(x => x.Created > startDate)
            .Where(x => x.CompanyId == _currentUserService.CompanyId)
            .OrderByDescending(x => x.Created)
            .Select(x => new WorkTimeTicketBrief
            {
                Type = x.Type.WorkTimeTicketTypeToI18N(),
                CreatedDate = x.Created.ToString("yyyy-MM-dd HH:mm:ss"),
                DateTime = x.DateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                CardId = x.CardId,
            })
            .ToListAsync(cancellationToken);
    }
}
