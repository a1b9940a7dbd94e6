/*
 * Describes an imported group with numeric, text and composite foreign ids, an optional parent
 * composite id and its member users. GetForeignKey picks the key that matches a requested value
 * type, and GetParentForeignKey parses the parent id.
 */
using System;
using System.Collections.Generic;
using Domain.Enums;

namespace Domain;

public class SynchronizationGroup
{
    public SynchronizationGroup() => Users = [];

    public int ForeignId { get; set; }

    public string? ForeignIdGuid { get; set; }
    public string? ForeignIdComposite { get; set; }
    public string? ParentForeignIdComposite { get; set; }

    public string? ImportName { get; set; }

    public ICollection<SynchronizationUserGroup> Users { get; set; }

    /// <summary>
    /// Returns a boxed UInt128, a string or null, so callers must check the runtime type.
    /// </summary>
    public object? GetForeignKey(SynchronizationOptionsValueType valueType)
    {
        switch (valueType)
        {
            case SynchronizationOptionsValueType.Int:
                if (string.IsNullOrWhiteSpace(ForeignIdComposite))
                {
                    return ForeignId <= 0 ? null : (UInt128)ForeignId;
                }

                // A composite id that parses takes precedence over ForeignId; composite "abc" with
                // ForeignId 7 gives 7, and with ForeignId 0 gives null.
                if (UInt128.TryParse(ForeignIdComposite, out var ta))
                {
                    return ta;
                }
                else if (ForeignId <= 0)
                {
                    return null;
                }
                else
                {
                    return (UInt128)ForeignId;
                }
            case SynchronizationOptionsValueType.String:
                return string.IsNullOrWhiteSpace(ForeignIdGuid) ? null : ForeignIdGuid;
            default:
                throw new ArgumentOutOfRangeException(nameof(valueType), valueType, null);
        }
    }

    public UInt128? GetParentForeignKey()
    {
        if (string.IsNullOrWhiteSpace(ParentForeignIdComposite))
        {
            return null;
        }

        // Unlike GetForeignKey there is no fallback, so an unparsable parent id yields null.
        if (!UInt128.TryParse(ParentForeignIdComposite, out var ta))
        {
            return null;
        }

        return ta;
    }

    public override string ToString() => $"Id: {ForeignId}, Name: {ImportName}, UsersCount: {Users.Count}.";
}
