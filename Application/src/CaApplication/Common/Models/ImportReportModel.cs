/*
 * Shapes the response of an import: a success flag, summary counters, a list of issues and per-row
 * outcomes. The collections start empty, so they are not null unless set. Issues and rows share
 * the same locating fields, so an issue can point at the row it concerns.
 */
namespace Application.CaApplication.Common.Models;

public class ImportReportModel
{
    public bool Success { get; set; }
    public ImportReportSummary Summary { get; set; } = new();
    public List<ImportIssueModel> Issues { get; set; } = new();
    public List<ImportRowModel> Rows { get; set; } = new();
}

public class ImportReportSummary
{
    public int TotalUsers { get; set; }
    public int UsersWithAnyImport { get; set; }
    public int TotalEntries { get; set; }
    public int ImportedEntries { get; set; }
    public int FailedEntries { get; set; }
    public int SkippedEntries { get; set; }
}

public class ImportIssueModel
{
    public string Code { get; set; }
    /// <summary>
    /// Unless a caller sets them, issues default to error severity and a server source.
    /// </summary>
    public string Severity { get; set; } = "error";
    public string Message { get; set; }
    public string EntryType { get; set; }
    public string ContextValue { get; set; }
    public string RcpCardNumber { get; set; }
    public long? DayUnixMs { get; set; }
    public int? RowNumber { get; set; }
    public string OldValue { get; set; }
    public string NewValue { get; set; }
    public string Source { get; set; } = "server";
}

public class ImportRowModel
{
    public string EntryType { get; set; }
    public string ContextValue { get; set; }
    public string RcpCardNumber { get; set; }
    public long? DayUnixMs { get; set; }
    public int? RowNumber { get; set; }
    public string OldValue { get; set; }
    public string NewValue { get; set; }
    /// <summary>
    /// Unless overwritten, a row reports status OK with a default success message.
    /// </summary>
    public string Status { get; set; } = "OK";
    public string Message { get; set; } = "Zaimportowano poprawnie";
}
