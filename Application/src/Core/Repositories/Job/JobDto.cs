/*
 * Flattens a Domain.Job into JobDto, with its time, period and source turned into strings, and
 * maps two calendar cache models from their domain types by matching property names.
 * ConfigureAutoMapper must run on the MappingProfile before any of these maps is used.
 */
using Application.Mapping;
using AutoMapper;
using Domain;

namespace Application.Core.Repositories.Job
{
    public class JobDto
    {
        public int Id { get; set; }
        public string Source { get; set; }
        public string Period { get; set; }
        public int Repeat { get; set; }
        public int StartDay { get; set; }
        public int EndDay { get; set; }
        public string Time { get; set; }

        public static void ConfigureAutoMapper(MappingProfile mappingProfile)
        {
            // Time reads the raw src.Period, so it does not depend on the string form that the
            // Period member receives.
            mappingProfile.CreateMap<Domain.Job, JobDto>()
                .ForMember(destination => destination.Time,
                    opt => opt.MapFrom(src => Domain.Job.TimeStringify(src.Hour, src.Minute, src.Period)))
                .ForMember(destination => destination.Period,
                    opt => opt.MapFrom(src => Domain.Job.PeriodStringify(src.Period)))
                .ForMember(destination => destination.Source,
                    opt => opt.MapFrom(src => Domain.Job.SourceStringify(src.Source)));
            mappingProfile.CreateMap<Domain.UserApplications.AcceptanceHistory, Calendar.
                AcceptanceHistoryCacheModel>();
            mappingProfile.CreateMap<Domain.UserApplicationAttachment, Calendar.
                UserApplicationAttachmentCacheModel>();

        }
    }
}
