/*
 * Declares the AutoMapper chain for overtime data. A domain OvertimeSummary maps to
 * OvertimeSummaryCacheModel, that cache model maps on to OvertimeSummaryDxModel, and nested
 * Overtime and OvertimeCollect records map to their own cache models. Members that are not listed
 * are matched by name, and the listed ones are computed by calling methods on the source when
 * mapping runs.
 */
using AutoMapper;
using Domain;

namespace Application.Core.Repositories.Overtimes
{
    public class OvertimeProfile : Profile
    {
        public OvertimeProfile()
        {
            // The Dx totals come from the domain summary's own methods, so they reflect its
            // overtimes at map time; Overtimes is converted item by item through the Overtime map
            // below.
            CreateMap<OvertimeSummary, OvertimeSummaryCacheModel>()
                .ForMember(c => c.DisplayName, opt => opt.MapFrom(src => src.User.DisplayName))
                .ForMember(c => c.GroupName, opt => opt.MapFrom(src => src.GetDepartmentName()))
				.ForMember(c => c.DxTotalDays, opt => opt.MapFrom(src => src.GetOvertimeDays()))
				.ForMember(c => c.DxTotalFromWorkdaysMilliseconds, opt => opt.MapFrom(src => src.GetOvertimeFromWorkedDays()))
				.ForMember(c => c.DxTotalFromHolidaysMilliseconds, opt => opt.MapFrom(src => src.GetOvertimeFromHolidays()))
				.ForMember(c => c.Overtimes, opt => opt.MapFrom(src => src.Overtimes));

            CreateMap<OvertimeSummaryCacheModel, OvertimeSummaryDxModel>()
                 .ForMember(c => c.NightWorkedHours, opt => opt.MapFrom(src => src.GetNightOvertimeFromWorkedDays()))
                 .ForMember(c => c.NightHolidayHours, opt => opt.MapFrom(src => src.GetNightOvertimeFromHolidays()))
                 .ForMember(c => c.NightDayHours, opt => opt.MapFrom(src => src.GetOvertimeFromDays()));

            CreateMap<Overtime, OvertimeCacheModel>()
                .ForMember(destination => destination.Destinations, opt => opt.MapFrom(src => src.Destinations))
                .ForMember(destination => destination.Collected, opt => opt.MapFrom(src => src.Collected));

			// Only the Date part of each linked source and destination is kept.
			CreateMap<OvertimeCollect, OvertimeCollectCacheModel>()
				.ForMember(destination => destination.SourceDay, opt => opt.MapFrom(src => src.Source.Date))
                .ForMember(destination => destination.DestinationDay, opt => opt.MapFrom(src => src.Destination.Date));

		}
    }
}
