/*
 * Carries a GuardType plus two boolean flags named for the cloud and payroll modules.
 */
using Domain.Enums;

namespace Application.Core.Solid.Guards;

public class GuardConfigurationDto
{
    public GuardType GuardType { get; set; }
    public bool GuardForCloudModuleEnabled { get; set; }
    public bool GuardForPayrollModuleEnabled { get; set; }
}
