namespace Domain.Common;

/// <summary>
/// A code stored under a Guid.
/// </summary>
public class GuidCodePair
{
    public Guid Guid { get; set; }
    public string Code { get; set; }
}
