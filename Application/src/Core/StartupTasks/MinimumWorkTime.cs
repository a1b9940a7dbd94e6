namespace Application.Core.StartupTasks;

/// <summary>
/// The few work-time fields the work-model CSV export reads.
/// </summary>
public record MinimumWorkTime(string UserId, DateTime? Start, DateTime? End, DateTime Date);
