using Application.Controllers.Resources;
using AutoMapper;
using Domain;
using Domain.ApplicationModel;

namespace Application.Mapping;

/// <summary>
/// A role's permissions as identity roles, and back: an incoming permission becomes a link to the
/// identity role with its id; its name is not carried into the role.
/// </summary>
public class ApplicationRoleApplicationUserResolver :
    IValueResolver<ApplicationRole, ApplicationRoleResource, ICollection<IdentityRoleResource>>,
    IValueResolver<ApplicationRoleResource, ApplicationRole, ICollection<ApplicationRolePermission>>
{
    public ICollection<IdentityRoleResource> Resolve(ApplicationRole source, ApplicationRoleResource destination, ICollection<IdentityRoleResource> destMember, ResolutionContext context)
        => source.ApplicationRolePermission.Select(c => new IdentityRoleResource
        {
            Name = c.IdentityRole?.Name,
            Id = c.IdentityRoleId
        }).ToList();

    public ICollection<ApplicationRolePermission> Resolve(ApplicationRoleResource source, ApplicationRole destination, ICollection<ApplicationRolePermission> destMember, ResolutionContext context)
        => (source.Permissions ?? []).Select(sel => new ApplicationRolePermission
        {
            IdentityRoleId = sel.Id
        }).ToList();
}
