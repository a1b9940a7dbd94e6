using Application.Mapping;
using AutoMapper;
using Domain;

namespace Application.Controllers.Resources;

public static class WorkTimeMappingResource
{
    /// <summary>
    /// Reads a work time resource back into a work time: the day, entrance and exit come from
    /// their Unix milliseconds; the hour count is computed, so it is not read.
    /// </summary>
    public static void ConfigureWorkTimeResource(this MappingProfile profile)
    {
        profile.CreateMap<WorkTimeResource, WorkTime>()
            .ForMember(c => c.Day, opt => opt.MapFrom(src => src.Date.ToDateTime()))
            .ForMember(c => c.StartDate, opt => opt.MapFrom(src => src.Entrance.HasValue ? src.Entrance.Value.ToDateTime() : (DateTime?)null))
            .ForMember(c => c.EndDate, opt => opt.MapFrom(src => src.Exit.HasValue ? src.Exit.Value.ToDateTime() : (DateTime?)null));
    }
}
