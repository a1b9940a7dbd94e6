/*
 * Holds a delegation work-time acceptance queue entry as its acceptance type and short order.
 * Mapping registers both directions, so values read from one entity can be mapped onto a new
 * entity of the same type when data is copied.
 */
using Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;
using AutoMapper;
using Domain;
using Domain.Abstractions;

namespace Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;

public class CopyDataWizardApplicationDelegationWorkTimeAcceptanceRoleQueue : IMapFrom<Domain.ApplicationDelegationWorkTimeAcceptanceRoleQueue>
{
    public ApplicationAcceptanceType Type { get; set; }
	
    public short Order { get; set; }
	
    public void Mapping(Profile profile)
    {
        profile.CreateMap<CopyDataWizardApplicationDelegationWorkTimeAcceptanceRoleQueue, Domain.ApplicationDelegationWorkTimeAcceptanceRoleQueue>();
        profile.CreateMap<Domain.ApplicationDelegationWorkTimeAcceptanceRoleQueue, CopyDataWizardApplicationDelegationWorkTimeAcceptanceRoleQueue>();
    }
}
