/*
 * Return request body, carrying only an optional comment.
 */
namespace Application.CaApplication.UserApplications.Commands.BonusWorkflow;

public sealed class ReturnBonusWorkflowResource
{
    public string? Comment { get; set; }
}
