/*
 * Copies an application definition and its related records into matching Duplicate objects. The
 * Mapperly source generator writes the bodies of these partial methods at build time. The public
 * overload is the entry point. The private overloads are the mappings it reuses whenever a source
 * property has one of their types. All the methods share the name CreateDuplicate and differ only
 * by parameter type, so the compiler picks the right one by overload resolution.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Riok.Mapperly.Abstractions;
using Application.Applications.Duplication;
using Domain;
using Domain.ApplicationModel;

#nullable enable
namespace Application.Mapping;

/// <summary>
/// Mapper do kopiowania szczegółów definicji wniosków do obiektów *Duplicate.
/// Mapperly generuje kod w czasie kompilacji, więc nie używa reflection.
///
/// Użycie:
/// <code>
/// var detail = ApplicationDuplicateMapper.CreateDuplicate(sourceApplication);
/// </code>
/// </summary>
[Mapper]
public static partial class ApplicationDuplicateMapper
{
    /// <summary>
    /// Mapperly builds the result by matching property names between Domain.Application and
    /// ApplicationDuplicate, and it hands nested values to the private overloads below.
    /// </summary>
    public static partial ApplicationDuplicate CreateDuplicate(Domain.Application application);

    /// <summary>
    /// The nested mappings take and return nullable types, so a null related record in the source
    /// comes out as null in the copy.
    /// </summary>
    private static partial ApplicationCategoryDuplicate? CreateDuplicate(ApplicationCategory? source);

    private static partial ApplicationPrintDuplicate? CreateDuplicate(ApplicationPrint? source);

    private static partial ApplicationHrItemDuplicate? CreateDuplicate(ApplicationHrItem? source);

    private static partial ApplicationHrItemAttributeDuplicate? CreateDuplicate(ApplicationHrItemAttribute? source);

    private static partial ApplicationAcceptanceQueueDuplicate? CreateDuplicate(ApplicationAcceptanceQueue? source);

    private static partial ApplicationAdditionalAcceptanceRoleQueueDuplicate? CreateDuplicate(ApplicationAdditionalAcceptanceRoleQueue? source);

    private static partial ApplicationDelegationDietDuplicate? CreateDuplicate(ApplicationDelegationDiet? source);

    private static partial ApplicationBonusConfigurationDuplicate? CreateDuplicate(ApplicationBonusConfiguration? source);

    private static partial ApplicationAcceptanceDelegationWorkTimeRolePathDuplicate? CreateDuplicate(ApplicationAcceptanceDelegationWorkTimeRolePath? source);

    private static partial ApplicationDelegationWorkTimeAcceptanceRoleQueueDuplicate? CreateDuplicate(ApplicationDelegationWorkTimeAcceptanceRoleQueue? source);

    private static partial ApplicationAcceptanceAdditionalRolePathDuplicate? CreateDuplicate(ApplicationAcceptanceAdditionalRolePath? source);

    private static partial ApplicationAcceptanceRolePathDuplicate? CreateDuplicate(ApplicationAcceptanceRolePath? source);

    private static partial AttachmentDefinitionDuplicate? CreateDuplicate(AttachmentDefinition? source);

    private static partial CrossAllowedApplicationGroupDuplicate? CreateDuplicate(CrossAllowedApplicationGroup? source);

    private static partial CancelApplicationRoleDuplicate? CreateDuplicate(CancelApplicationRole? source);

    private static partial ApplicationGroupVisibilityDuplicate? CreateDuplicate(ApplicationGroupVisibility? source);

    /// <summary>
    /// The attribute maps the source path ApplicationRole.Name into RoleName on the copy, while the
    /// remaining properties still map by matching names.
    /// </summary>
    [MapProperty("ApplicationRole.Name", nameof(ApplicationRoleVisibilityDuplicate.RoleName))]
    private static partial ApplicationRoleVisibilityDuplicate? CreateDuplicate(ApplicationRoleVisibility? source);
}
