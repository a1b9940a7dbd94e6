/*
 * Carries one attachment's raw bytes, file name and content type back to the caller.
 */
namespace Application.CaApplication.UserApplications.Queries.BonusWorkflow;

public sealed class BonusWorkflowLineAttachmentDownloadResource
{
    public byte[] File { get; init; } = null!;
    public string FileName { get; init; } = null!;
    public string ContentType { get; init; } = null!;
}
