/*
 * Generates, through Mapperly, conversions from ApplicationUser to two administration resources,
 * filling most members by matching names and handling renamed or derived members through the
 * attributes below. Role links are delegated to ApplicationRoleResourceMapper, and the private
 * partial declarations give the generator named element mappings to reuse for the nested
 * collections.
 */
using System;
using System.Linq.Expressions;
using Application.Controllers.Resources;
using Domain;
using Domain.Abstractions;
using Riok.Mapperly.Abstractions;
using System.Collections.Generic;

namespace Application.CaApplication.Mappings;

[Mapper]
[UseStaticMapper(typeof(ApplicationRoleResourceMapper))]
public static partial class AdministrationUserResourceMapper
{
    /// <summary>
    /// InvitationSend becomes a flag for whether an invitation was ever sent, and HasForeignIds a
    /// flag for whether any foreign id entries exist, instead of copying the underlying values.
    /// </summary>
    [MapProperty(nameof(ApplicationUser.LastInvitationSent), nameof(AdministrationUserContactResource.InvitationSend), Use = nameof(MapDateTimeNullableToBool))]
    [MapProperty(nameof(ApplicationUser.ForeignIds), nameof(AdministrationUserContactResource.HasForeignIds), Use = nameof(HasForeignIds))]
    [MapProperty("ApplicationRoleApplicationUser", nameof(AdministrationUserContactResource.RolesTemp))]
    [MapProperty(nameof(ApplicationUser.AdditionalRoles), nameof(AdministrationUserContactResource.AdditionalPermissions))]
    public static partial AdministrationUserContactResource? ToAdministrationUserContactResource(this ApplicationUser? source);

    private static partial List<ApplicationRoleResource> MapToListOfApplicationRoleResource(ICollection<ApplicationRoleApplicationUser> source);
    private static partial AdditionalUserPermissionResource? MapToAdditionalUserPermissionResource(AdditionalUserPermission? source);
    private static partial AdditionalUserPermissionResource[] MapToAdditionalUserPermissionResourceArray(ICollection<AdditionalUserPermission> source);
    private static partial IdentityRoleResource? MapToIdentityRoleResource(Microsoft.AspNetCore.Identity.IdentityRole source);

    public static partial AdministrationUserResource? ToAdministrationUserResource(this ApplicationUser? source);
    
    /// <summary>
    /// A count of 0 gives false; one or more entries give true.
    /// </summary>
    private static bool HasForeignIds(this ICollection<UserForeignId> source) => source.Count is not 0;
    
    /// <summary>
    /// Any timestamp gives true; null gives false.
    /// </summary>
    private static bool MapDateTimeNullableToBool(this DateTime? source) => source is not null;
}
