/*
 * Four wizard data export kinds: Application, HrData, Payroll and Roles.
 */
namespace Application.CaApplication.Wizards.Queries.ExportWizardData;

public enum ExportWizardDataType
{
    Application,
    HrData,
    Payroll,
    Roles
}
