/*
 * One history entry for a delegation attachment: display name and timestamp.
 */
namespace Application.Controllers.Resources;

using Domain.Common;

public class DelegationAttachmentHistories
{
    public string DisplayName { get; set; }

    public UnixTimestamp DateTime { get; set; }
}
