using Domain.Abstractions;

namespace Domain;

/// <summary>
/// The value of one custom field for one resource.
/// </summary>
public class AdditionalResourceFieldValue : BaseEntity
{
    public int FieldId { get; set; }
    public AdditionalResourceField Field { get; set; }

    public int ResourceId { get; set; }
    public Resource Resource { get; set; }

    public string Value { get; set; }
}
