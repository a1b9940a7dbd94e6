/*
 * Row element kinds for a salary configuration, with implicit numbers from None at 0 to Date at
 * 12.
 */
namespace Domain.SalaryConfigurations;

public enum SalaryConfigurationRowElementType
{
    None,
    Element,
    DisplayName,
    CompanyName,
    CompanyNip,
    CompanyAddress,
    OrganizationPlace,
    Payroll,
    STRING,
    RATE,
    TEXT,
    VALUE,
    Date,
}
