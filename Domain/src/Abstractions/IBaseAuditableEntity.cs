/*
 * Contract for audit data: creation time and author, plus optional last change time and author.
 */
namespace Domain.Abstractions
{
    public interface IBaseAuditableEntity
    {
        DateTime Created { get; set; }
        string? CreatedBy { get; set; }
        DateTime? LastModified { get; set; }
        string? LastModifiedBy { get; set; }
    }
}
