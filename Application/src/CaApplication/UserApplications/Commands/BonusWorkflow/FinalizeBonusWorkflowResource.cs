/*
 * Finalize request body: per-line bonus percents and comments, matched to workflow lines by id.
 */
namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed class FinalizeBonusWorkflowResource
{
    public List<BonusWorkflowAcceptanceLineResource> Lines { get; set; } = new();
}
