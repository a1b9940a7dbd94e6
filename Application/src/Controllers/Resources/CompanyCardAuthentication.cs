/*
 * Groups a company's sign-in settings: the login-details flag, two-factor switch and type, and
 * guard type with its cloud and payroll module switches.
 */
using Domain.Enums;

namespace Application.Controllers.Resources
{
    public class CompanyCardAuthentication
    {
        public bool LoginForbidDetails { get; set; }
        public bool TwoFactorAuthentication { get; set; }
        public TwoFactorAuthenticationType TwoFactorAuthenticationType { get; set; }
        public GuardType GuardType { get; set; }
        public bool GuardForCloudModuleEnabled { get; set; }
        public bool GuardForPayrollModuleEnabled { get; set; }
    }
}
