/*
 * Company-owned group whose members link through ApplicationUserGroup rows. It stores one external
 * key in one of two forms, a UInt128 ForeignId or a string ForeignIdGuid. UpdateGroupKeys writes
 * the key from a SynchronizationGroup, and KeyEquals compares a candidate against it; both pick
 * the form from the same SynchronizationOptionsValueType.
 */
using System.ComponentModel.DataAnnotations;
using Domain.Abstractions;
using Domain.ApplicationModel;
using Domain.Enums;

namespace Domain;

public class Group : BaseEntity
{
    public UInt128? ForeignId { get; set; }

    [StringLength(255)] public string? ForeignIdGuid { get; set; }

    [StringLength(255)] public string? Name { get; set; }

    [StringLength(255)] public string? ImportName { get; set; }

    public bool VisibleForAll { get; set; }

    public int? ParentGroupId { get; set; }

    public Guid CompanyId { get; set; }

    public Company Company { get; set; }

    public ICollection<ApplicationUserGroup>? Users { get; set; }
    public ICollection<NewsGroupAccess>? NewsAccess { get; set; }
    public ICollection<CrossAllowedApplicationGroup> CrossAllowedApplicationGroups { get; set; } = new List<CrossAllowedApplicationGroup>();

    public Group()
    {
        Users = new List<ApplicationUserGroup>();
    }

    /// <summary>
    /// Fills exactly one key field and nulls the other, so a later KeyEquals with the same value
    /// type compares the field just written. Any value type other than Int or String throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void UpdateGroupKeys(SynchronizationOptionsValueType valueType, SynchronizationGroup resource)
    {
        switch (valueType)
        {
            case SynchronizationOptionsValueType.Int:
                ForeignId = (UInt128?)resource.GetForeignKey(valueType);
                ForeignIdGuid = null;
                break;
            case SynchronizationOptionsValueType.String:
                ForeignIdGuid = (string)resource.GetForeignKey(valueType);
                ForeignId = null;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// The key must be boxed as the type matching valueType: a boxed UInt128 for Int and a string
    /// for String. A boxed int would throw InvalidCastException on the unboxing cast.
    /// </summary>
    public bool KeyEquals(SynchronizationOptionsValueType valueType, object key)
    {
        return valueType switch
        {
            SynchronizationOptionsValueType.Int => ForeignId == (UInt128?)key,
            SynchronizationOptionsValueType.String => ForeignIdGuid == (string)key,
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    public GroupType Type { get; set; }
}
