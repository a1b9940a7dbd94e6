namespace Application.CaApplication.WorkingNorm;

/// <summary>
/// Represents the start of a user's working day.
/// </summary>
public sealed record UserWorkingDayStart(string UserId, DateOnly Date);
