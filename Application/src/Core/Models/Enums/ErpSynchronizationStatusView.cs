/*
 * View states of ERP sync: none, nothing to send, waiting to post, or a failed post.
 */
namespace Application.Core.Models.Enums;

public enum ErpSynchronizationStatusView
{
    WithoutSynchronization,
    NothingToSend,
    NeedToBePostedToErp,
    PostError,
}
