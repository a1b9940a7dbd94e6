namespace Application.CaApplication.ApplicationUsers.Commands.RefreshAdLogins;

/// <summary>
/// Outcome of regenerating the company's sign-in names: counts, and one item per user whose name
/// changed or could not be set.
/// </summary>
public sealed class RefreshAdLoginsReportResource
{
    public int TotalProcessed { get; set; }
    public int ChangedCount { get; set; }
    public int UnchangedCount { get; set; }
    public int SkippedCount { get; set; }
    public int DuplicateGeneratedCount { get; set; }
    public int ClearedDueToDuplicateCount { get; set; }
    public List<RefreshAdLoginsReportItemResource> Items { get; set; } = new();
}
