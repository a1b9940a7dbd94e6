namespace Domain.SalaryConfigurations;

public enum SalaryConfigurationRowElementType
{
    None,
    Element,
    DisplayName,
    CompanyName,
    CompanyNip,
    CompanyAddress
}
