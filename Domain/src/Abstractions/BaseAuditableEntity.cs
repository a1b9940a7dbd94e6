namespace Domain.Abstractions;

/// <summary>
/// A BaseEntity with creation and last-change audit fields.
/// </summary>
public abstract class BaseAuditableEntity : BaseEntity, IBaseAuditableEntity
{
    public DateTime Created { get; set; }
    public string? CreatedBy { get; set; }
    public DateTime? LastModified { get; set; }
    public string? LastModifiedBy { get; set; }
}
