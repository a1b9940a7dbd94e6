/*
 * Positional records carry a brief report: a names array plus per-person rows of nested
 * string-keyed double values.
 */
using System.Collections.Generic;

namespace Application.CaApplication.Reports.Queries.GetReportData;

/// <summary>
/// MonthlyTimes nests two string-keyed dictionaries; record equality compares the dictionary
/// references, not their entries.
/// </summary>
public record ReportBriefTimes(string DisplayName , string Department , Dictionary<string , Dictionary<string , double>> MonthlyTimes);

public record ReportWorkTimeSchedulesBrief(string[] Names , List<ReportBriefTimes> Briefs);
