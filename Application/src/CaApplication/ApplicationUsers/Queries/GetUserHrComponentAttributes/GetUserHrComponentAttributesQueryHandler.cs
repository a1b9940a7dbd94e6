/*
 * Returns the attribute descriptions of a user's HR component without their values. It forwards
 * the request to the contact list history query, so the same access rules apply, and then blanks
 * the values.
 */
using Application.CaApplication.ApplicationUsers.Queries.GetUserHrComponentContactListHistory;
using Application.Controllers.Resources;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserHrComponentAttributes;

/// <summary>
/// Reads the history with its access rules and drops the values.
/// </summary>
public class GetUserHrComponentAttributesQueryHandler(ISender sender)
    : IRequestHandler<GetUserHrComponentAttributesQuery, Result<List<HistoryHrComponentValue>>>
{
    public async Task<Result<List<HistoryHrComponentValue>>> Handle(GetUserHrComponentAttributesQuery request, CancellationToken cancellationToken)
    {
        var result = await sender.Send(new GetUserHrComponentContactListHistoryQuery
        {
            UserId = request.UserId,
            ComponentId = request.ComponentId,
            ParentId = request.ParentId
        }, cancellationToken);

        // Failures pass through untouched. On success the items are changed in place and the same
        // result object is returned.
        if (result.Succeeded)
        {
            foreach (var attribute in result.Value)
            {
                attribute.Values = null;
            }
        }

        return result;
    }
}
