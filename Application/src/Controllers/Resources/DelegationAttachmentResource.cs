/*
 * Read model of a delegation attachment. It holds creator details, an optional creation date and
 * section, size, an optional stored-file id, a type and history entries.
 */
using Domain;
using Domain.Common;
using System.Collections.Generic;

namespace Application.Controllers.Resources;

public class DelegationAttachmentResource
{
    public int Id { get; set; }

    public UserDetails CreatedUser { get; set; }
    public UnixTimestamp? CreatedDate { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }

    public long Size { get; set; }

    public DelegationAttachmentDefinitionSection? Section { get; set; }

    public int? FileId { get; set; }

    public string Type { get; set; }

    public ICollection<DelegationAttachmentHistories> Histories { get; set; }

    /// <summary>
    /// Histories starts as an empty list, so callers can enumerate or add to it without a null
    /// check.
    /// </summary>
    public DelegationAttachmentResource()
    {
        Histories = new List<DelegationAttachmentHistories>();
    }

}
