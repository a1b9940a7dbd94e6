/*
 * Attendance list reply built through a primary constructor. It carries the rows, a count for each
 * attendance state, the report id and an optional column-visibility setting.
 */
using Application.CaApplication.Reports.Queries.GetCreateReportViewModel;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Application.Controllers.Resources;

public class GetAttendanceListResponse(IEnumerable<Attendance> list, int countOfPresent, int countOfAfterWork,
    int countOfPlannedAbsent, int countOfAbsent, int countOfBeforeWork, int countOfPrivateExit, int reportId, IReportColumnsVisibility hiddenColumns)
{
    public IEnumerable<Attendance> List { get; } = list;

    public int CountOfPresent { get; } = countOfPresent;

    public int CountOfAfterWork { get; } = countOfAfterWork;

    public int CountOfPlannedAbsent { get; } = countOfPlannedAbsent;

    public int CountOfAbsent { get; } = countOfAbsent;

    public int CountOfBeforeWork { get; } = countOfBeforeWork;

    /// <summary>
    /// Unlike the other counts, CountOfPrivateExit and ReportId can be changed after construction.
    /// </summary>
    public int CountOfPrivateExit { get; set; } = countOfPrivateExit;

    public int ReportId { get; set; } = reportId;

    /// <summary>
    /// Left out of System.Text.Json output when null, so clients see the property only when
    /// visibility is supplied.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public IReportColumnsVisibility HiddenColumns { get; set; } = hiddenColumns;
}
