/*
 * Models a company's resource type: a name, an optional group, its resources, a set of additional
 * fields and an optional lock password. Create trims the name and passes the incoming field
 * descriptions to SetFields. SetFields adds, renames and re-restricts fields and flags removed
 * ones, setting a shared change flag that IsFieldChanged reports. SetLock stores only a hash,
 * which both Locked and CheckLockPass read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Domain.Abstractions;
using Domain.Dto;
using Domain.Helpers;
using Domain.Resources;

namespace Domain;

public class ResourceType : BaseEntity
{
    /// <summary>
    /// Set by SetFields whenever a field is added, altered or marked for removal; nothing in this
    /// class clears it again.
    /// </summary>
    private bool _fieldChanged;
    private string? _lockPasswordHash;

    /// <summary>
    /// Private, so code outside the class builds instances through Create.
    /// </summary>
    private ResourceType()
    {
    }

    public string Name { get; set; } = null!;
    public Company Company { get; set; } = null!;
    public Guid CompanyId { get; set; }
    public int? GroupId { get; set; }
    public ResourceGroup? Group { get; set; }
    public ICollection<AdditionalResourceField> AdditionalResourceFields { get; } = [];
    public ICollection<Resource> Resources { get; set; } = [];

    [NotMapped] public bool Locked => !string.IsNullOrEmpty(_lockPasswordHash);

    public static ResourceType Create(string name, Guid companyId,
        ICollection<AdditionalResourceValueDto> additionalResourceFields)
    {
        var result = new ResourceType { Name = name.Trim(), CompanyId = companyId };
        result.SetFields(additionalResourceFields);
        return result;
    }

    public void SetFields(ICollection<AdditionalResourceValueDto> additionalResourceFields)
    {
        foreach (var field in additionalResourceFields)
        {
            // Entries without an Id are new fields; one is added only when no existing field has
            // the same name, so a repeated name is skipped without error.
            if (field.Id is null)
            {
                if (AdditionalResourceFields.All(x => x.Name != field.Name))
                {
                    // add new field
                    AdditionalResourceFields.Add(new AdditionalResourceField
                    {
                        Name = field.Name,
                        ShowToOwner = field.Restrictions?.ShowToOwner ?? false,
                        PermittedRoleId = field.Restrictions?.PermittedRoleId
                    });
                    _fieldChanged = true;
                }
            }
            else
            {
                var oldField = AdditionalResourceFields.FirstOrDefault(x => x.Id == field.Id);
                // An Id that matches no current field is skipped rather than created.
                if (oldField is null)
                {
                    continue;
                }

                // Missing Restrictions mean not shown to the owner and no permitted role, so
                // sending no Restrictions clears both settings on an existing field.
                var oldShowToOwner = field.Restrictions?.ShowToOwner ?? false;
                if (oldField.Name != field.Name)
                {
                    oldField.Name = field.Name;
                    _fieldChanged = true;
                }

                if (oldField.ShowToOwner != oldShowToOwner)
                {
                    oldField.ShowToOwner = oldShowToOwner;
                    _fieldChanged = true;
                }

                if (oldField.PermittedRoleId != field.Restrictions?.PermittedRoleId)
                {
                    oldField.PermittedRoleId = field.Restrictions?.PermittedRoleId;
                    _fieldChanged = true;
                }
            }
        }

        // fields to remove
        var idsLeft = additionalResourceFields
            .Where(x => x.Id.HasValue)
            .Select(x => x.Id!.Value);

        // Each current field whose Id is absent from the incoming non-null Ids counts as removed;
        // the fields stay in the collection and only their Ids go into the raised domain event.
        var toRemoval = AdditionalResourceFields
            .Select(x => x.Id)
            .Except(idsLeft)
            .ToArray();
        if (toRemoval.Length > 0)
        {
            AddDomainEvent(new ResourceTypeAdditionalFieldsRemovedEvent(Id, toRemoval));
            _fieldChanged = true;
        }
    }

    public bool IsFieldChanged() => _fieldChanged;

    /// <summary>
    /// Null, empty or whitespace-only input clears the lock; otherwise only the hash of the
    /// password is kept.
    /// </summary>
    public void SetLock(string? lockPassword) => _lockPasswordHash = !string.IsNullOrWhiteSpace(lockPassword)
        ? HashingHelper.HashPassword(lockPassword)
        : null;

    /// <summary>
    /// A locked type needs a non-empty password that verifies. An unlocked type accepts an empty
    /// password and any other password as well.
    /// </summary>
    public bool CheckLockPass(string? password)
    {
        if (Locked)
        {
            if (string.IsNullOrEmpty(password))
            {
                return false;
            }
        }
        else
        {
            if (string.IsNullOrEmpty(password))
            {
                return true;
            }

            return true;
        }

        // Reached only for a locked type with a non-empty password, so the hash is present here.
        return HashingHelper.VerifyPassword(password, _lockPasswordHash!);
    }
}
