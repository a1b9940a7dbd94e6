/*
 * Constant lowercase snake-case keys that name HR event features in the ERP import namespace.
 */
namespace Application.Erp.Import.Features;

public static class HrEventFeatureNames
{
    public const string FreeForWorkAtHoliday = "free_for_work_at_holiday";
    public const string PrivateExitCompensationPlan = "private_exit_compensation_plan";
    public const string PrivateExitCompensationExecution = "private_exit_compensation_execution";
}
