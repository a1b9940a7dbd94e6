/*
 * Adds two DTO-to-entity maps to the given mapping profile, each leaving out members that the DTO
 * must not supply.
 */
using Domain.WorkTimes;
using Application.Mapping;

namespace Application.Core.Solid.WorkTimeSchedule;

public static class WorkTimeScheduleMapperProfile
{
    public static void ConfigureAutoMapper(MappingProfile mappingProfile)
    {
        mappingProfile
            .CreateMap<WorkTimeScheduleConfigurationDto, WorkTimeScheduleConfiguration>()
            .Ignore(c => c.CompanyId)
            .Ignore(c => c.Id)
            ;
        mappingProfile
            .CreateMap<WorkTimeScheduleConfigurationElementDto, WorkTimeScheduleConfigurationElement>()
            .Ignore(c => c.Id)
            .Ignore(c => c.Order)
            ;
    }
}
