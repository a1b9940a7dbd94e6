/*
 * Defines the flat shapes the copy-data wizard uses for attachment definitions, HR items and their
 * attributes, role and group visibility, acceptance queues and role paths, and delegation diet
 * rates. Each type registers its AutoMapper maps on the profile passed to Mapping. Types that
 * register both directions can be read from a domain entity and mapped back onto a new one. The
 * visibility and role-path types map only from the domain and replace the related role or group
 * with its name.
 */
using Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Enums;

namespace Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;

public class CopyDataWizardAttachmentDefinition : IMapFrom<AttachmentDefinition>
{
    public string Name { get; set; }
    
    public int? Size { get; set; }
    
    public string Description { get; set; }
    
    public bool Required { get; set; }
    
    public bool Removable { get; set; }
    
    public bool CanUploadOnCreatedApplication { get; set; }
    
    public void Mapping(Profile profile)
    {
        profile.CreateMap<CopyDataWizardAttachmentDefinition, AttachmentDefinition>();
        profile.CreateMap<AttachmentDefinition, CopyDataWizardAttachmentDefinition>();
    }
}

/// <summary>
/// Both map directions are registered, so AttachmentDefinitionId and HrComponentId are carried over
/// as plain ids rather than as related entities.
/// </summary>
public class CopyDataWizardApplicationHrItem : IMapFrom<ApplicationHrItem>
{
    public string Description { get; set; }
    
    public string DisplayedName { get; set; }
    
    public bool SetDefaultValue { get; set; }
    
    public bool SettlementModule { get; set; }
    
    public bool Required { get; set; }
    
    public int? AttachmentDefinitionId { get; set; }

    public int HrComponentId { get; set; }

    /// <summary>
    /// Starts empty, so code that adds attributes to an instance it builds itself never meets a
    /// null list.
    /// </summary>
    public IList<CopyDataWizardApplicationHrItemAttribute> Attributes { get; set; } =
        new List<CopyDataWizardApplicationHrItemAttribute>();
    
    public void Mapping(Profile profile)
    {
        profile.CreateMap<CopyDataWizardApplicationHrItem, ApplicationHrItem>();
        profile.CreateMap<ApplicationHrItem, CopyDataWizardApplicationHrItem>();
    }
}

public class CopyDataWizardApplicationHrItemAttribute : IMapFrom<ApplicationHrItemAttribute>
{
    public bool Hidden { get; set; }
    
    public bool SetDefaultValue { get; set; }
    
    public bool SettlementModule { get; set; }
    
    public bool Required { get; set; }
    
    public bool NewLine { get; set; }

    public int HrComponentId { get; set; }
    /// <summary>
    /// Like HrComponentId, this is carried as a bare id in both map directions, and null means no
    /// parent id is set.
    /// </summary>
    public int? HrComponentParentId { get; set;}
    
    public bool BlockAddingElements { get; set; }
    
    public void Mapping(Profile profile)
    {
        profile.CreateMap<CopyDataWizardApplicationHrItemAttribute, ApplicationHrItemAttribute>();
        profile.CreateMap<ApplicationHrItemAttribute, CopyDataWizardApplicationHrItemAttribute>();
    }
}

/// <summary>
/// Only the domain-to-DTO map exists, and the related ApplicationRole is reduced to its Name, so
/// the copy identifies the role by name rather than by id.
/// </summary>
public class CopyDataWizardApplicationRoleVisibility : IMapFrom<Domain.ApplicationModel.ApplicationRoleVisibility>
{
    public string RoleName { get; set; }
    
    public ApplicationVisibilityType Type { get; set; }
    
    public void Mapping(Profile profile)
    {
        profile.CreateMap<Domain.ApplicationModel.ApplicationRoleVisibility, CopyDataWizardApplicationRoleVisibility>()
            .ForMember(d => d.RoleName, opt => opt.MapFrom(s => s.ApplicationRole.Name));
    }
}

/// <summary>
/// Follows the same pattern as role visibility, with the related Group reduced to its Name.
/// </summary>
public class CopyDataWizardApplicationGroupVisibility : IMapFrom<ApplicationGroupVisibility>
{
    public string GroupName { get; set; }
    
    public ApplicationVisibilityType Type { get; set; }
    
    public void Mapping(Profile profile)
    {
        profile.CreateMap< ApplicationGroupVisibility, CopyDataWizardApplicationGroupVisibility>()
            .ForMember(d => d.GroupName, opt => opt.MapFrom(s => s.Group.Name));
    }
}

/// <summary>
/// An acceptance queue entry, made of an acceptance type and a short order, mapped in both
/// directions.
/// </summary>
public class CopyDataWizardApplicationAcceptanceQueue : IMapFrom<ApplicationAcceptanceQueue>
{
    public ApplicationAcceptanceType Type { get; set; }
    
    public short Order { get; set; }
    
    public void Mapping(Profile profile)
    {
        profile.CreateMap<CopyDataWizardApplicationAcceptanceQueue, ApplicationAcceptanceQueue>();
        profile.CreateMap<ApplicationAcceptanceQueue, CopyDataWizardApplicationAcceptanceQueue>();
    }
}

/// <summary>
/// A role path reduced to its order and the related Role's Name, mapped from the domain only.
/// </summary>
public class CopyDataWizardApplicationAcceptanceRolePath : IMapFrom<ApplicationAcceptanceRolePath>
{
    public string RoleName { get; set; }
    
    public int Order { get; set; }
    
    public void Mapping(Profile profile)
    {
        profile.CreateMap<ApplicationAcceptanceRolePath, CopyDataWizardApplicationAcceptanceRolePath>()
            .ForMember(d => d.RoleName, opt => opt.MapFrom(s => s.Role.Name));
    }
}

/// <summary>
/// An additional acceptance queue entry with the same shape and two-way maps as the main queue.
/// </summary>
public class CopyDataWizardApplicationAdditionalAcceptanceRoleQueue : IMapFrom<ApplicationAdditionalAcceptanceRoleQueue>
{
    public ApplicationAcceptanceType Type { get; set; }
    
    public short Order { get; set; }
    
    public void Mapping(Profile profile)
    {
        profile.CreateMap<CopyDataWizardApplicationAdditionalAcceptanceRoleQueue, ApplicationAdditionalAcceptanceRoleQueue>();
        profile.CreateMap<ApplicationAdditionalAcceptanceRoleQueue, CopyDataWizardApplicationAdditionalAcceptanceRoleQueue>();
    }
}

/// <summary>
/// A delegation diet rate, made of a decimal amount and its expiry date, mapped both ways.
/// </summary>
public class CopyDataWizardApplicationDelegationDietBriefDto : IMapFrom<ApplicationDelegationDiet>
{
    public decimal DelegationDietAmount { get; set; }
    
    public DateTime ExpiryDate { get; set; }
    
    public void Mapping(Profile profile)
    {
        profile.CreateMap<CopyDataWizardApplicationDelegationDietBriefDto, ApplicationDelegationDiet>();
        profile.CreateMap<ApplicationDelegationDiet, CopyDataWizardApplicationDelegationDietBriefDto>();
    }
}
