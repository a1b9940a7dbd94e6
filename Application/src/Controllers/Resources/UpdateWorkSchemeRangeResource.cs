/*
 * Request that applies one optional work scheme to a list of user ids.
 */
using Application.Core.Models.Dto;

namespace Application.Controllers.Resources;

public class UpdateWorkSchemeRangeResource
{
    public List<string> UserIds { get; set; }
    public WorkSchemeDto? Dto { get; set; }

    /// <summary>
    /// UserIds starts as an empty list, not null, when the body omits it.
    /// </summary>
    public UpdateWorkSchemeRangeResource()
    {
        UserIds = new List<string>();
    }
}
