/*
 * Registers the AutoMapper map from WorkTime to WorkTimeResource on MappingProfile, so it exists
 * only once the profile setup calls ConfigureWorkTimeDomain. Date becomes a Unix timestamp of the
 * day. Entrance, exit and hour count come from WorkTime's static helpers rather than from
 * same-named members.
 */
using Application.Controllers.Resources;
using Application.Mapping;
using AutoMapper;
using Domain;
using Domain.Helpers;

namespace Application.Core.Models;

public static class WorkTimeMappingDomain
{
    public static void ConfigureWorkTimeDomain(this MappingProfile profile)
    {
        profile.CreateMap<WorkTime, WorkTimeResource>()
            .ForMember(c => c.Date,
                opt =>
                    opt.MapFrom(
                        src => src.Day.ToUnixTimestamp()
                    )
            )
            .ForMember(c => c.Entrance,
                opt =>
                    opt.MapFrom(
                        src => WorkTime.GetEntrance(src)
                    )
            )
            .ForMember(c => c.Exit,
                opt =>
                    opt.MapFrom(
                        src => WorkTime.GetExit(src)
                    )
            )
            .ForMember(c => c.CountOfHours,
                opt =>
                    opt.MapFrom(
                        src => WorkTime.CalculateHours(src)
                    )
            );
    }
}
