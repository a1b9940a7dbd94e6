/*
 * Registers an AutoMapper map that copies CreateCalendarDayResource properties onto CalendarDay by
 * matching names.
 */
using AutoMapper;
using Domain;

namespace Application.Core.Solid.CalendarDayEntities;

public class CalendarDayProfile : Profile
{
    public CalendarDayProfile()
    {
        CreateMap<CreateCalendarDayResource, CalendarDay>();
    }
}
