/*
 * One file history entry: user id, display name and timestamp.
 */
using Domain.Common;

namespace Application.Controllers.Resources;

public class FileHistoryDto
{
    public string UserId { get; set; }
    public string DisplayName { get; set; }

    public UnixTimestamp DateTime { get; set; }
}
