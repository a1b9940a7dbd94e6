/*
 * Resolves a settlement HR item of the caller's company to its user and the HR component of its
 * request type, then hands off to the contact list history query for that user and component. The
 * history and its access rules come entirely from that query.
 */
using System.Net;
using Application.Abstractions;
using Application.CaApplication.ApplicationUsers.Queries.GetUserHrComponentContactListHistory;
using Application.Controllers.Resources;
using Domain.Common;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserHrComponentHistoryFromSettlementHrItem;

/// <summary>
/// The component is the first HR item of the request type, as the ERP export reads it; the history
/// then follows the rules of GetUserHrComponentContactListHistoryQuery.
/// </summary>
public class GetUserHrComponentHistoryFromSettlementHrItemQueryHandler(IAppDbContext context, ICurrentUserService currentUserService, ISender sender)
    : IRequestHandler<GetUserHrComponentHistoryFromSettlementHrItemQuery, Result<List<HistoryHrComponentValue>>>
{
    public async Task<Result<List<HistoryHrComponentValue>>> Handle(GetUserHrComponentHistoryFromSettlementHrItemQuery request, CancellationToken cancellationToken)
    {
        var (companyId, _) = currentUserService.GetCompanyAndUserIdOrThrow();

        // The item is looked up only within the caller's company, so ids from other companies give
        // NotFound.
        var item = await context.UserApplicationHrItems
            .Where(c => c.Id == request.SettlementHrItemId && c.CompanyId == companyId)
            .Select(c => new { c.UserId, c.UserApplication.ApplicationId })
            .FirstOrDefaultAsync(cancellationToken);
        if (item == null)
            return Result<List<HistoryHrComponentValue>>.Failure("Item not found", HttpStatusCode.NotFound);

        var componentId = await context.ApplicationHrItems
            .Where(c => c.ApplicationId == item.ApplicationId)
            .Select(c => (int?)c.HrComponentId)
            .FirstOrDefaultAsync(cancellationToken);
        if (componentId == null)
            return Result<List<HistoryHrComponentValue>>.Failure("Component not found", HttpStatusCode.NotFound);

        return await sender.Send(new GetUserHrComponentContactListHistoryQuery
        {
            UserId = item.UserId,
            ComponentId = componentId.Value,
            ParentId = 0
        }, cancellationToken);
    }
}
