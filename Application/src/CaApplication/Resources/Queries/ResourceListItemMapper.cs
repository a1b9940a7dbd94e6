/*
 * Mapperly generates the two mapping methods of this class at build time. One maps a single
 * resource to a list item, and the other projects a queryable of resources inside a database
 * query. Both flatten the type name and group name and turn the transfer collection into a
 * yes-or-no flag.
 */
using System.Diagnostics.CodeAnalysis;
using Application.CaApplication.Resources.DTO;
using Domain;
using Riok.Mapperly.Abstractions;

namespace Application.CaApplication.Resources.Queries;

[Mapper]
public static partial class ResourceListItemMapper
{
    [MapProperty(nameof(@Resource.Type.Name), nameof(ResourceListItem.Name))]
    [MapProperty(nameof(@Resource.Type.Group.Name), nameof(ResourceListItem.GroupName))]
    [MapProperty(nameof(Resource.Transfers), nameof(ResourceListItem.Transferred))]
    public static partial ResourceListItem? ToResourceListItem(Resource? resource);

    /// <summary>
    /// The projection runs as part of the query, so only the mapped columns are read.
    /// </summary>
    [MapProperty(nameof(@Resource.Type.Name), nameof(ResourceListItem.Name))]
    [MapProperty(nameof(@Resource.Type.Group.Name), nameof(ResourceListItem.GroupName))]
    [MapProperty(nameof(Resource.Transfers), nameof(ResourceListItem.Transferred))]
    public static partial IQueryable<ResourceListItem>? ProjectToResourceListItem(this IQueryable<Resource>? queryable);

    /// <summary>
    /// A resource counts as transferred once it has any user-resource entry; one entry gives true,
    /// none gives false.
    /// </summary>
    private static bool MapTransferred(ICollection<UserResource> transfers) => transfers.Count > 0;
}
