/*
 * Immutable record pairing a user id and date with pattern-period priority, offset and optional
 * dates.
 */
namespace Application.Core.Models.Dto;

public record PatternPeriodApplicationUserPriority(string UserId, DateTime Date, 
    DateTime StartDate, DateTime? EndDate, int Priority, int PatternPeriodId, int Offset, DateTime? GlobalStartDate);
