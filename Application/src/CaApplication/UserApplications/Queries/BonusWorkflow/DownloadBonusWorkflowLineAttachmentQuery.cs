using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.UserApplications.Queries.BonusWorkflow
{
    /// <summary>
    /// Downloads one bonus workflow line attachment, addressed by attachment ID alone.
    /// </summary>
    public sealed record DownloadBonusWorkflowLineAttachmentQuery(int AttachmentId)
        : IQuery<BonusWorkflowLineAttachmentDownloadResource>;
}
