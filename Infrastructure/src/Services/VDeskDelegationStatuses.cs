namespace Infrastructure.Services;

/// <summary>
/// Trip statuses of V-Desk. A cancelled or rejected trip is neither imported nor kept; a settled
/// or closed trip took place, so it keeps its request but imports no new one; any other status is
/// an open trip.
/// </summary>
public static class VDeskDelegationStatuses
{
    private static readonly HashSet<string> Cancelled = new(StringComparer.OrdinalIgnoreCase)
        { "Anulowana", "Odrzucona", "Cancelled", "Canceled", "Rejected" };

    private static readonly HashSet<string> Finished = new(StringComparer.OrdinalIgnoreCase)
        { "Rozliczona", "Zamknięta", "Settled", "Closed" };

    public static bool IsOpen(string status) => !Cancelled.Contains(status?.Trim() ?? "") && !Finished.Contains(status?.Trim() ?? "");

    public static bool ShouldKeepExistingApplication(string status) => !Cancelled.Contains(status?.Trim() ?? "");
}
