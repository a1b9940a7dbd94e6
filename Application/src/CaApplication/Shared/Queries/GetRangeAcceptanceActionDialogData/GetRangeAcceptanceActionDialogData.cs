/*
 * MediatR query taking ids, a module and an action, answered with a collection of ActionBrief
 * entries.
 */
using MediatR;

namespace Application.CaApplication.Shared.Queries.GetRangeAcceptanceActionDialogData;

public record GetRangeAcceptanceActionDialogDataQuery(ICollection<int> Ids, GetRangeAcceptanceActionDialogDataModule Module, GetRangeAcceptanceActionDialogDataAction Action) : IRequest<ICollection<ActionBrief>>;

/// <summary>
/// Each result row; all of its text fields may be null.
/// </summary>
public class ActionBrief
{
    public int Id { get; set; }

    public string? Username { get; set; }

    public string? Details { get; set; }

    public string? Command { get; set; }

    public string? Url { get; set; }
}
