/*
 * Salary configuration kinds with implicit numbers; Payroll is 0, so it is the default value.
 */
namespace Domain.SalaryConfigurations;

public enum SalaryConfigurationType
{
    Payroll,
    PayrollCard,
    Adjust,
    Custom,
}
