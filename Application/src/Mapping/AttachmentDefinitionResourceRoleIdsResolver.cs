using AutoMapper;
using Domain;

namespace Application.Mapping;

/// <summary>
/// The ids of the roles the attachment definition is assigned to.
/// </summary>
public class AttachmentDefinitionResourceRoleIdsResolver : IValueResolver<AttachmentDefinition, AttachmentDefinitionResource, IList<int>>
{
    public IList<int> Resolve(AttachmentDefinition source, AttachmentDefinitionResource destination, IList<int> destMember, ResolutionContext context)
        => source.Roles.Select(c => c.RoleId).ToList();
}
