using Application.Controllers.Resources;
using Domain.Common;
using MediatR;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserHrComponentHistoryFromSettlementHrItem;

/// <summary>
/// The value history of the HR component that a settlement HR item's request type fills, for the
/// item's user.
/// </summary>
public record GetUserHrComponentHistoryFromSettlementHrItemQuery : IRequest<Result<List<HistoryHrComponentValue>>>
{
    public int SettlementHrItemId { get; init; }
}
