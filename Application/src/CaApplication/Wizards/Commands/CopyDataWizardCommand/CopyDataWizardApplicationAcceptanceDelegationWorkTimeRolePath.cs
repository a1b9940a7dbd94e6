/*
 * Reduces a delegation work-time acceptance role path to its order and role name. Order maps by
 * matching name, RoleName comes from the related Role's Name, and no reverse map is registered, so
 * this shape cannot be mapped back into the entity here.
 */
using Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;
using AutoMapper;
using Domain.Abstractions;

namespace Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;

public class CopyDataWizardApplicationAcceptanceDelegationWorkTimeRolePath : IMapFrom<Domain.ApplicationAcceptanceDelegationWorkTimeRolePath>
{
    public string RoleName { get; set; }
    
    public int Order { get; set; }
    
    public void Mapping(Profile profile)
    {
        profile.CreateMap<Domain.ApplicationAcceptanceDelegationWorkTimeRolePath, CopyDataWizardApplicationAcceptanceDelegationWorkTimeRolePath>()
            .ForMember(d => d.RoleName, opt => opt.MapFrom(s => s.Role.Name));
        
    }
}
