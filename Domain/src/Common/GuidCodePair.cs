using Microsoft.EntityFrameworkCore;

namespace Domain.Common;

/// <summary>
/// A code stored under a Guid.
/// </summary>
[PrimaryKey(nameof(Guid))]
public class GuidCodePair
{
    public Guid Guid { get; set; }
    public string Code { get; set; }
}
