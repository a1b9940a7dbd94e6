using Application.Controllers.Resources;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserHrComponentAttributes;

/// <summary>
/// The attributes of one HR component of a user, as the value history lists them, without values.
/// </summary>
public record GetUserHrComponentAttributesQuery : IRequest<Result<List<HistoryHrComponentValue>>>
{
    public string UserId { get; init; }
    public int ComponentId { get; init; }
    public int ParentId { get; init; }
}
