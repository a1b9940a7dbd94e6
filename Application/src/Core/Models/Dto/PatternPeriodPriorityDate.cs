/*
 * Immutable record of priority, pattern period id, start date, offset and optional global start.
 */
namespace Application.Core.Models.Dto;

public record PatternPeriodPriorityDate(int Priority, int PatternPeriodId, 
    DateTime StartDate, int Offset, DateTime? GlobalStartDate);
