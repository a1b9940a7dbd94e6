/*
 * Lists the modules a report column can belong to, numbered 0 to 4.
 */
namespace Application.CaApplication.Reports.Common;

public enum ReportColumnModule
{
    Common,
    User,
    Hr,
    Application,
    ApplicationDelegation,
}
