/*
 * Defines the AutoMapper map from a WorkTime to a DTO that keeps only the id and the two dates,
 * each converted to a UnixTimestamp.
 */
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.Common;
using Domain.Helpers;

namespace Application.CaApplication.WorkTimes.Queries.GetWorkTimesToMerge
{
    public class WorkTimeMergeDto : IMapFrom<WorkTime>
    {
        public int Id { get; set; }
        public UnixTimestamp? StartDate { get; set; }
        public UnixTimestamp? EndDate { get; set; }

        public void Mapping(Profile profile)
        {
            // Id is left to AutoMapper's match by name, so only the two dates need explicit rules,
            // each passed through ToUnixTimestamp.
            profile.CreateMap<WorkTime, WorkTimeMergeDto>()
                .ForMember(m => m.StartDate, opt => opt.MapFrom(src => src.StartDate.ToUnixTimestamp()))
                .ForMember(m => m.EndDate, opt => opt.MapFrom(src => src.EndDate.ToUnixTimestamp()));
        }
    }
}
