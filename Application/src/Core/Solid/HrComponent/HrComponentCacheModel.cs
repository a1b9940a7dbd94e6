/*
 * A read-only cache snapshot of an HR component, together with the Mapperly mapper that builds it
 * from domain models. Every model property is init-only, so an instance is fixed once it is built.
 * Attributes, Parents and Roles default to empty arrays. Roles can only be set from outside; it is
 * read back through GetRoles, which filters by source. ToCacheModel picks a virtual or a plain
 * cache model from the runtime type. It uses the private partial methods below for roles and
 * attribute references.
 */
using Domain;
using Domain.ApplicationModel;
using Domain.Hr;
using System.Diagnostics.CodeAnalysis;
using Riok.Mapperly.Abstractions;
using Domain.Abstractions;

namespace Application.Core.Solid.HrComponent;

public class HrComponentCacheModel : IHrComponentCacheModel
{
    public int Id { get; init; }

    public int? ElementId { get; init; }

    public string Name { get; init; }

    public bool SkipRoles { get; init; }

    public string? Description { get; init; }

    public string? PrintDescription { get; init; }

    public int? DictionaryId { get; init; }

    public bool Multivalue { get; init; }

    public bool SumMultivalueAmounts { get; init; }

    public ComponentValueType ValueType { get; init; }

    public bool Currency { get; init; }

    public bool Procent { get; init; }

    public bool AllowQuickDictElementAdd { get; init; }

    public bool PresentHoursAndMinutes { get; init; }

    public string? DecimalPipe { get; init; }

    public bool TranslateValues { get; init; }
    public bool VisibleInContactList { get; init; }

    public bool VisibleInUserDetails { get; init; }

    public bool ShowDatesInHrData { get; init; }

    public bool DecimalSeparatorSpace { get; init; }

    public string? StartDateName { get; init; }

    public string? EndDateName { get; init; }

    public int? HrComponentDictionaryId { get; init; }

    public Guid CompanyId { get; init; }

    public HrComponentType Type { get; init; }
    public MxKdTypElementu? MxKdType { get; init; }

    /// <summary>
    /// If an object initializer leaves these collections out, they stay empty arrays, so callers
    /// can enumerate them without null checks.
    /// </summary>
    public IEnumerable<HrComponentAttributeRefCacheModel> Attributes { get; init; } = Array.Empty<HrComponentAttributeRefCacheModel>();

    /// <summary>
    /// Parents are more like references, not a list of parents it has
    /// </summary>
    public IEnumerable<HrComponentAttributeRefCacheModel> Parents { get; init; } = Array.Empty<HrComponentAttributeRefCacheModel>();

    /// <summary>
    /// The getter is private, so outside code reads roles only through GetRoles. The mapper still
    /// fills the property through init.
    /// </summary>
    public IEnumerable<HrComponentRoleCacheModel> Roles { private get; init; } = Array.Empty<HrComponentRoleCacheModel>();

    /// <summary>
    /// This is a deferred LINQ filter: each enumeration rescans Roles. It yields an empty sequence
    /// when no role has the given source.
    /// </summary>
    public IEnumerable<HrComponentRoleCacheModel> GetRoles(ApplicationRoleHrComponentModelSource src) =>
        Roles.Where(r => r.Source == src);

    /// <summary>
    /// The roles that grant access to the component's data.
    /// </summary>
    public IEnumerable<HrComponentRoleCacheModel> GetRoles() => GetRoles(ApplicationRoleHrComponentModelSource.Default);
}

[Mapper]
public static partial class HrComponentCacheModelMapper
{
    /// <summary>
    /// Mapperly generates the body, and each MapDerivedType line routes one runtime source type to
    /// its cache type. The return attribute tells the compiler the result is non-null whenever the
    /// input is non-null.
    /// </summary>
    [return: NotNullIfNotNull(nameof(hrComponentModel))]
    [MapDerivedType<HrComponentVirtualModel, HrComponentVirtualCacheModel>]
    [MapDerivedType<HrComponentModel, HrComponentCacheModel>]
    public static partial IHrComponentCacheModel ToCacheModel(this IHrComponentModel hrComponentModel);

    /// <summary>
    /// This hand-written conversion is needed because HrComponentRoleCacheModel has only get-only
    /// properties set by its constructor. Mapperly uses it for each role element.
    /// </summary>
    private static HrComponentRoleCacheModel MapRoleCacheModel(ApplicationRoleHrComponentModel source)
    {
        return new HrComponentRoleCacheModel(source.ApplicationRoleId, source.ParentId, source.Source);
    }

    /// <summary>
    /// Explicitly ties the source Roles collection to the target's init-only Roles property, whose
    /// getter is private.
    /// </summary>
    [MapProperty(nameof(HrComponentModel.Roles), nameof(HrComponentCacheModel.Roles))]
    private static partial HrComponentVirtualCacheModel MapToHrComponentVirtualCacheModel(HrComponentVirtualModel source);

    [MapProperty(nameof(HrComponentModel.Roles), nameof(HrComponentCacheModel.Roles))]
    private static partial HrComponentCacheModel MapToHrComponentCacheModel(HrComponentModel source);

    /// <summary>
    /// Flattens the nested Attribute.ElementId into the reference model's ElementId; the other
    /// properties map by matching names.
    /// </summary>
    [return: NotNullIfNotNull(nameof(source))]
    [MapProperty(nameof(HrAttributeToElement.Attribute) + "." + nameof(HrComponentModel.ElementId), nameof(HrComponentAttributeRefCacheModel.ElementId))]
    private static partial HrComponentAttributeRefCacheModel MapToHrComponentAttributeRefCacheModel(HrAttributeToElement source);

    /// <summary>
    /// These are collection-to-array conversions for attribute links that the generated mappers can
    /// reuse.
    /// </summary>
    private static partial HrComponentAttributeRefCacheModel[] MapToHrComponentAttributeRefCacheModelArray(ICollection<HrAttributeToElement> source);

    /// <summary>
    /// The same conversion for role collections, with each element going through MapRoleCacheModel.
    /// </summary>
    private static partial HrComponentRoleCacheModel[] MapToHrComponentRoleCacheModelArray(ICollection<ApplicationRoleHrComponentModel> source);
}
