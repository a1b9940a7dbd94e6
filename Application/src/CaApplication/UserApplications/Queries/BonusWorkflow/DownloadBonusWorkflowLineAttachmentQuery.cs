using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.UserApplications.Queries.BonusWorkflow
{
    /// <summary>
    /// Downloads one bonus workflow line attachment, addressed by its workflow's application ID and attachment ID.
    /// </summary>
    public sealed record DownloadBonusWorkflowLineAttachmentQuery(int UserApplicationId, int AttachmentId)
        : IQuery<BonusWorkflowLineAttachmentDownloadResource>;
}
