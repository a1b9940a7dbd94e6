/*
 * Flattens a user-role link into a role resource, taking Id and CompanyId from the linked
 * ApplicationRole rather than from the link itself.
 */
using System.Linq.Expressions;
using Application.Controllers.Resources;
using Riok.Mapperly.Abstractions;

namespace Application.CaApplication.Mappings;

[Mapper]
public static partial class ApplicationRoleResourceMapper
{
    [MapProperty("ApplicationRole.Id", nameof(ApplicationRoleResource.Id))]
    [MapProperty("ApplicationRole.CompanyId", nameof(ApplicationRoleResource.CompanyId))]
    public static partial ApplicationRoleResource? ToDto(this Domain.ApplicationRoleApplicationUser? source);
}
