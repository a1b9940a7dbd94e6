namespace Application.Core.Models.Dto;

/// <summary>
/// A request to take a whole day off from a user's overtime balance.
/// </summary>
public record ApplicationOvertimeCollectDayDto(string UserId, DateOnly Date);
