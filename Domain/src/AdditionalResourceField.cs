using Domain.Abstractions;

namespace Domain;

/// <summary>
/// A custom field of a resource type, optionally shown to the holder or limited to one role.
/// </summary>
public class AdditionalResourceField : BaseEntity
{
    public string Name { get; set; }
    public bool ShowToOwner { get; set; }
    public int? PermittedRoleId { get; set; }

    public int ResourceTypeId { get; set; }
    public ResourceType ResourceType { get; set; }
}
