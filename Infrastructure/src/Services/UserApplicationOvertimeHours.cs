namespace Infrastructure.Services;

/// <summary>
/// Hours of overtime applications summed for one user.
/// </summary>
public record UserApplicationOvertimeHours(string UserId, TimeSpan Hours);
