namespace Application.ValvoTix.Reports.Common;

public enum ReportColumnModule
{
    Common,
    User,
    Hr,
    Application,
    ApplicationDelegation,
}
