/*
 * Plain request shapes: a transition comment plus line entries that each name a workflow line by
 * id with a bonus percent and comment. The list starts empty.
 */
namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed class BonusWorkflowAcceptanceLineResource
{
    public int LineId { get; set; }

    public decimal BonusPercent { get; set; }

    public string? Comment { get; set; }
}

public sealed class AcceptBonusWorkflowResource
{
    public string? TransitionComment { get; set; }

    public List<BonusWorkflowAcceptanceLineResource> Lines { get; set; } = new();
}
