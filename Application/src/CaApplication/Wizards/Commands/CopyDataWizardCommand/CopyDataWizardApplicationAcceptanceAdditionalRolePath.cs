/*
 * Reduces an additional acceptance role path entity to its order and role name. Order maps by
 * matching name, RoleName comes from the related Role's Name, and only the entity-to-DTO direction
 * is registered.
 */
using Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;
using AutoMapper;
using Domain.Abstractions;

namespace Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;

public class CopyDataWizardApplicationAcceptanceAdditionalRolePath : IMapFrom<Domain.ApplicationAcceptanceAdditionalRolePath>
{
    public int Order { get; set; }
    
    public string RoleName { get; set; }
    
    public void Mapping(Profile profile)
    {
        profile.CreateMap<Domain.ApplicationAcceptanceAdditionalRolePath, CopyDataWizardApplicationAcceptanceAdditionalRolePath>()
            .ForMember(d => d.RoleName, opt => opt.MapFrom(s => s.Role.Name));
    }
}
