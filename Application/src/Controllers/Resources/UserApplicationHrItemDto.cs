/*
 * HR item of a user application, used as a transfer object. Its static method registers AutoMapper
 * maps that fill it from a settlement cache model and from the domain entity, and that map it back
 * onto the entity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Application.Core.Repositories.Settlement;
using Application.Mapping;
using AutoMapper;
using Domain;
using Domain.Common;
using Domain.UserApplications;

namespace Application.Controllers.Resources;

public class UserApplicationHrItemDto
{
    /// <summary>
    /// The three maps exist only after this runs against the given profile.
    /// </summary>
    public static void ConfigureAutoMapper(MappingProfile mappingProfile)
    {
        mappingProfile
            .CreateMap<SettlementHrItemCacheModel, UserApplicationHrItemDto>();

        // With Ignore, AutoMapper leaves AcceptanceQueue, CompanyId and the User navigation alone,
        // so mapping onto a loaded entity keeps those values, and a newly created entity keeps
        // their defaults.
        mappingProfile
            .CreateMap<UserApplicationHrItemDto, UserApplicationHrItem>()
            .ForMember(destination => destination.AcceptanceQueue,
                opt => opt.Ignore())
            .ForMember(destination => destination.CompanyId,
                opt => opt.Ignore())
            .ForMember(destination => destination.User,
                opt => opt.Ignore());

        // Flattens the related user into the string User as its DisplayName, so User here is a
        // name and not an id.
        mappingProfile
            .CreateMap<UserApplicationHrItem, UserApplicationHrItemDto>()
            .ForMember(destination => destination.User,
                opt => opt.MapFrom(src => src.User.DisplayName));
    }

    public int Id { get; set; }
    public string DefaultValue { get; set; }
    public string Value { get; set; }
    public string Comments { get; set; }
    public string GroupName { get; set; }
    public string UserId { get; set; }
    public string DisplayName { get; set; }
    public int? AcceptanceRoleId { get; set; }
    public string AcceptanceUserId { get; set; }
    public string AcceptanceStep { get; set; }
    public int UserApplicationId { get; set; }
    public string UserApplicationDefinition { get; set; }
    public DateTime CreatedDate { get; set; }
    public DateTime Month { get; set; }
    public string User { get; set; }
    public UserApplicationHrItemStatus Status { get; set; }
    public ErpStatus ErpStatus { get; set; }
    public ErpStatus EventErpStatus { get; set; }
}
