/*
 * Mapperly mappings between the HR item entity and its DTO, given as extension methods: single
 * objects in each direction, plus an IQueryable projection.
 */
using System.Linq;
using Domain;
using Riok.Mapperly.Abstractions;

namespace Application.Controllers.Resources;

[Mapper]
public static partial class UserApplicationHrItemDtoMapper
{
    /// <summary>
    /// As in the AutoMapper map, the DTO's User string comes from the source's User.DisplayName.
    /// </summary>
    [MapProperty("User.DisplayName", nameof(UserApplicationHrItemDto.User))]
    public static partial UserApplicationHrItemDto? MapToDto(this UserApplicationHrItem source);
    /// <summary>
    /// The User navigation is left unset when building the entity, since the DTO holds only a
    /// display name.
    /// </summary>
    [MapperIgnoreTarget(nameof(UserApplicationHrItem.User))]
    public static partial UserApplicationHrItem? MapToDomain(this UserApplicationHrItemDto source);
    /// <summary>
    /// The projection applies the same flattening on an IQueryable, so it runs within the query
    /// instead of after loading entities.
    /// </summary>
    [MapProperty("User.DisplayName", nameof(UserApplicationHrItemDto.User))]
    public static partial IQueryable<UserApplicationHrItemDto?> ProjectToDto(this IQueryable<UserApplicationHrItem> query);
}
