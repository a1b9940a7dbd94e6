/*
 * Registers the AutoMapper map from Settlement to SettlementResource on MappingProfile, so it
 * exists only once the profile setup calls ConfigureSettlementDomain. Most target members are
 * computed rather than copied: a role label, the calculated value and a cost scaled from it, a
 * name built from the linked user, and the date and times as milliseconds.
 */
using System;
using System.Linq.Expressions;
using Application.Controllers.Resources;
using Application.Mapping;
using AutoMapper;
using Domain;
using Domain.Common;

namespace Application.Core.Models;

public static class SettlementMappingDomain
{
    public static void ConfigureSettlementDomain(this MappingProfile profile)
    {
        // AcceptanceRoleLabel reads AcceptanceRole.Name whenever AcceptanceRoleId has a value, so
        // the role must be loaded in that case. Otherwise the label is empty. EmployersCost calls
        // CalculateValue again and multiplies it by 1.2, so a calculated value of 100 maps to 120.
        profile.CreateMap<Settlement, SettlementResource>()
            .ForMember(c => c.AcceptanceRoleLabel,
                opt =>
                    opt.MapFrom(src =>
                            src.AcceptanceRoleId.HasValue
                                ? src.AcceptanceRole!.Name
                                : String.Empty
                        )
            )
            .ForMember(c => c.CalculatedValue,
                opt =>
                    opt.MapFrom(
                        src => src.CalculateValue()
                    )
            )
            .ForMember(c => c.EmployersCost,
                opt =>
                    opt.MapFrom(
                        src =>
                            src.CalculateValue() * 1.2M
                    )
            )
            .ForMember(c => c.DisplayName,
                opt =>
                    opt.MapFrom(src => GetDisplayName(src))
            )
            .ForMember(c => c.Date,
                opt =>
                    opt.MapFrom(src => src.DateToMilliseconds(src.Date))
            )
            .ForMember(c => c.TimeStart,
                opt =>
                    opt.MapFrom(src => src.GetStartTimeMilliseconds())
            )
            .ForMember(c => c.TimeEnd,
                opt =>
                    opt.MapFrom(src => src.GetEndTimeMilliseconds())
            )
            ;
    }

    /// <summary>
    /// Yields "LastName FirstName" with one space between them, so "A" and "B" give "A B". When no
    /// user is loaded it yields an empty string.
    /// </summary>
    static string GetDisplayName(Settlement src)
    {
        var name = string.Empty;
        if (src.User != null)
        {
            name = $"{src.User.LastName} {src.User.FirstName}";
        }
        return name;
    }
}
