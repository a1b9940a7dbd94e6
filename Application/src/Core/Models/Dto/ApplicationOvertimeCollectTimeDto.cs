namespace Application.Core.Models.Dto;

/// <summary>
/// A request to take the time from StartTime to EndTime off from a user's overtime balance.
/// </summary>
public record ApplicationOvertimeCollectTimeDto(string UserId, DateTime StartTime, DateTime EndTime);
