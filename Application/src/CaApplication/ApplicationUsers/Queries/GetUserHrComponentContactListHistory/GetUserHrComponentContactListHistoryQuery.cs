using Application.Controllers.Resources;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserHrComponentContactListHistory;

/// <summary>
/// The value history of one contact-list HR component (or of the attributes of an operation
/// component) of a user; ParentId 0 means values with no parent.
/// </summary>
public record GetUserHrComponentContactListHistoryQuery : IRequest<Result<List<HistoryHrComponentValue>>>
{
    public string UserId { get; init; }
    public int ComponentId { get; init; }
    public int ParentId { get; init; }
}
