/*
 * Record of day tolerance, month flag, role ids and forward options; lists compare by reference.
 */
using Domain;

namespace Application.Core.Models.Dto;

public record ScheduleEditOptionBoth(int DayTolerance, bool NotEarlierThenTheCurrentMonth, 
    List<int> Roles, List<ScheduleOptionForward> ScheduleOptionForwards);
