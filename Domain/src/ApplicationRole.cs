/*
 * Describes an approval role owned by one company, plus the collections of rows that tie it to
 * users, permissions, HR components, acceptance paths, attachment acceptance paths, initial-only
 * acceptance and news access. The role itself holds only scalar settings, and each relationship
 * lives in its own collection. The user join rows read their company through this role's
 * CompanyId.
 */
using Domain.ApplicationModel;
using Domain.Enums;
using lanreRex.Translate.Attributes;
using System.ComponentModel.DataAnnotations;

namespace Domain;

/// <summary>
/// Approval role within a company; the collections start empty so they are never null on a new
/// role.
/// </summary>
public class ApplicationRole : Domain.Abstractions.BaseEntity
{
    public bool IsActive { get; set; }

    /// <summary>
    /// The name is auto-translated; NormalizedName is stored separately.
    /// </summary>
    [StringLength(255)]
    [AutoTranslate]
    public string Name { get; set; }

    /// <summary>
    /// NormalizedName has the same 255-character limit as Name but no AutoTranslate attribute, so
    /// it is not part of the translated text.
    /// </summary>
    [StringLength(255)]
    public string NormalizedName { get; set; }

    [StringLength(255)]
    public string? Shortcut { get; set; }

    [StringLength(255)]
    public string? ErpName { get; set; }

    /// <summary>
    /// Controls whether the role can be copied to a deputy.
    /// </summary>
    public bool CanCopyToDeputy { get; set; }
    /// <summary>
    /// CompanyId and Company refer to the owning company. ApplicationRoleApplicationUser reads
    /// CompanyId through its role and gets null when that role is not loaded.
    /// </summary>
    public Guid CompanyId { get; set; }
    public Company Company { get; set; }
    public ICollection<ApplicationRoleApplicationUser> ApplicationRoleApplicationUser { get; set; } =
        new List<ApplicationRoleApplicationUser>();
    public ICollection<ApplicationRolePermission> ApplicationRolePermission { get; set; } =
        new List<ApplicationRolePermission>();
    public ICollection<ApplicationRoleHrComponentModel> HrComponents { get; set; } =
        new List<ApplicationRoleHrComponentModel>();
    public ICollection<ApplicationAcceptanceRolePath> ApplicationAcceptanceRolePaths { get; set; } =
        new List<ApplicationAcceptanceRolePath>();
    /// <summary>
    /// Property names do not always match their element types. For example,
    /// ApplicationWorkTimeAcceptanceRolePath holds ApplicationAcceptanceDelegationWorkTimeRolePath
    /// rows, so go by the type when changing it.
    /// </summary>
    public ICollection<ApplicationAcceptanceDelegationWorkTimeRolePath> ApplicationWorkTimeAcceptanceRolePath { get; set; } =
        new List<ApplicationAcceptanceDelegationWorkTimeRolePath>();
    public ICollection<ApplicationAcceptanceAdditionalRolePath> ApplicationAdditionalAcceptanceRolePath { get; set; } =
        new List<ApplicationAcceptanceAdditionalRolePath>();
    public ICollection<ApplicationAdditionalAcceptanceRoleQueue> ApplicationAdditionalAcceptanceRoleQueues { get; set; } =
        new List<ApplicationAdditionalAcceptanceRoleQueue>();
    public ICollection<AttachmentDefinitionAcceptanceRolePath> AttachmentDefinitionAcceptanceRolePaths { get; set; } =
        new List<AttachmentDefinitionAcceptanceRolePath>();
    public ICollection<ApplicationRoleOnlyInitRelation> ApplicationOnlyInitialAcceptation { get; set; } =
        new List<ApplicationRoleOnlyInitRelation>();

    /// <summary>
    /// Like the other collections, NewsAccess gets a new list for each instance, so two roles never
    /// share one list.
    /// </summary>
    public ICollection<NewsRoleAccess> NewsAccess { get; set; } =
       new List<NewsRoleAccess>();
}
