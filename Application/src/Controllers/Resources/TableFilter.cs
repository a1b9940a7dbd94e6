using Application.Core.Models.Enums;
using Domain.Enums;

namespace Application.Controllers.Resources;

/// <summary>
/// What the calendar table shows: the page of users, the grouping and view, and the toggles of
/// its layers (schedules, work times, applications, overtime).
/// </summary>
public class TableFilter
{
    public int Page { get; set; }
    public int Size { get; set; }
    public string Language { get; set; }
    public GroupBy GroupBy { get; set; }
    public YearSort YearSort { get; set; }
    public CalendarTableColumnViewType ViewType { get; set; }

    public List<string> UserIds { get; set; } = [];
    public List<int> GroupIds { get; set; } = [];
    public List<string> FilteredSchedules { get; set; } = [];
    public List<ApplicationStatus> FilteredApplicationStatuses { get; set; } = [];
    public List<int> FilteredApplicationTypes { get; set; } = [];

    public bool ShowDisabled { get; set; }
    public bool ShowSchedule { get; set; }
    public bool ShowRcp { get; set; }
    public bool ShowRcpErrors { get; set; }
    public bool ShowApplications { get; set; }
    public bool ShowIncorrectData { get; set; }
    public bool ShowAdditionalWeeks { get; set; }
    public bool ValidateWorkTimes { get; set; }
    public bool UntilToday { get; set; }
    public bool UntilYesterday { get; set; }
    public bool OvertimeToggle { get; set; }
    public bool BillingPeriodToggle { get; set; }
    public bool EntireCompanyScheduleToggle { get; set; }
    public bool DepartmentScheduleToggle { get; set; }
    public bool ClearUnfilteredScheduleColors { get; set; }
    public bool OnlyBalanceApplications { get; set; }
    public bool HideScheduleLegend { get; set; }
    public bool HideApplicationLegend { get; set; }
    public bool FilterNoWorkTimeEvent { get; set; }
    public bool HideAdditionalColumns { get; set; }
    public bool IncorrectDataBlinking { get; set; }
    public bool RcpErrorsBlinking { get; set; }

    /// <summary>
    /// Lists the client sent as null become empty, so an absent list filters nothing.
    /// </summary>
    public void InitializeFilter()
    {
        UserIds ??= [];
        GroupIds ??= [];
        FilteredSchedules ??= [];
        FilteredApplicationStatuses ??= [];
        FilteredApplicationTypes ??= [];
    }

    /// <summary>
    /// The year view lists the months of one user as rows instead of users.
    /// </summary>
    public bool MonthViewInsteadOfUsers() => GroupBy == GroupBy.Year;

    public bool GetEntireCompanyScheduleToggle() => EntireCompanyScheduleToggle;

    public bool GetDepartmentScheduleToggle() => DepartmentScheduleToggle;
}
