/*
 * Record of day, next-month flag and role ids; Id and Order default to null.
 */
namespace Application.Core.Models.Dto;

public record ScheduleForwardEditOptionDto(int Day, 
    bool EditNextMonth, List<int> Roles, int? Id = null, int? Order = null);
