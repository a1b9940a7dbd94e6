/*
 * Registers AutoMapper maps from the create and update period-pattern models to PatternPeriod on
 * the shared MappingProfile. Both maps ignore Company, Id and Users, and rebuild Days sorted by
 * Index, with a fresh Guid for each day.
 */
using AutoMapper;
using System.Linq;

namespace Application.Controllers.Resources;

public static class CreatePeriodPatternModelMapping
{
    public static void ConfigurePeriodPatternModel(this Application.Mapping.MappingProfile profile)
    {
        profile.CreateMap<UpdatePeriodPatternModel, Domain.PatternPeriod>()
            .ForMember(c => c.Company,
                opt => opt.Ignore())
            .ForMember(c => c.Id, opt => opt.Ignore())
            .ForMember(c => c.Users, opt => opt.Ignore())
            .ForMember(c => c.CreatedDate, opt => opt.Ignore())
            .ForMember(c => c.Days, opt => opt.MapFrom(src => src.Days
                .OrderBy(d => d.Index)
                .Select(c => new Domain.PatternPeriodPatternDay { PatternDayId = c.Id, Index = c.Index, Guid = Guid.NewGuid() })));

        profile.CreateMap<CreatePeriodPatternModel, Domain.PatternPeriod>()
            .ForMember(c => c.Company,
                opt => opt.Ignore())
            .ForMember(c => c.Id, opt => opt.Ignore())
            .ForMember(c => c.Users, opt => opt.Ignore())
            .ForMember(c => c.CreatedDate, opt => opt.MapFrom(c => DateTime.Now))
            .ForMember(c => c.Days, opt => opt.MapFrom(src => src.Days
                .OrderBy(c => c.Index)
                .Select(c => new Domain.PatternPeriodPatternDay { PatternDayId = c.Id, Index = c.Index, Guid = Guid.NewGuid() })));
    }
}
