/*
 * Body for editing an HR item, with text fields capped at 4000 characters and Value required.
 */
using System.ComponentModel.DataAnnotations;
using Application.Mapping;
using AutoMapper;
using Domain;
using Domain.Common;
using Domain.UserApplications;

namespace Application.Controllers.Resources;

public class UserApplicationHrItemUpdateModel
{
    public static void ConfigureAutoMapper(MappingProfile mappingProfile)
    {
        // DefaultValue is checked for length but ignored in the map, so a client-supplied
        // DefaultValue never reaches the entity.
        mappingProfile
            .CreateMap<UserApplicationHrItemUpdateModel, UserApplicationHrItem>()
            .ForMember(d => d.DefaultValue, o => o.Ignore());
    }

    [Required]
    [StringLength(4000)]
    public string Value { get; set; }
    [StringLength(4000)]
    public string Comments { get; set; }
    [StringLength(4000)]
    public string DefaultValue { get; set; }
}
