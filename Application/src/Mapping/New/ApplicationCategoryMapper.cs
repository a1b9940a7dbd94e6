/*
 * Mapperly generates both method bodies at build time: ToDto turns a category into its resource,
 * and ApplyUpdate copies a create request onto an existing category, with nested mappings taken
 * from ApplicationResourceMapper.
 */
using System.CodeDom.Compiler;
using Application.Controllers.Resources;
using Domain;
using Riok.Mapperly.Abstractions;
using System.Diagnostics.CodeAnalysis;

namespace Application.Mapping.New;

[Mapper]
[UseStaticMapper(typeof(ApplicationResourceMapper))]
public static partial class ApplicationCategoryMapper
{
    public static partial ApplicationCategoryResource? ToDto(this ApplicationCategory? source);

    public static partial void ApplyUpdate([MappingTarget] this ApplicationCategory? target, CreateApplicationCategory? source);
}
