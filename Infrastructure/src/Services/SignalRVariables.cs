/*
 * Names of SignalR notifications, split into widget or page elements and other events such as
 * night hours and payroll import progress.
 */
namespace Infrastructure.Services;

public static class SignalRVariables
{
    //elements
    public const string RcpTodayWidget = "rcp_today_card_notify";
    public const string AttendanceWidget = "attendance_widget_notify";
    public const string Calendar = "calendar_notify";
    public const string Settlement = "settlement_notify";

    //other
    public const string NightHours = "night_hours_notify";

    public const string PayrollImportProgress = "payroll_import_progress_notify";
    
}
