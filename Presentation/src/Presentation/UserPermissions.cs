/*
 * Exposes the payslip view permission as an alias of the authorization role constant.
 */
using Application.Core.Authorization;

namespace Presentation;

public static class UserPermissions
{
    public const string PayslipView = AuthRoles.CanSalaryPayslipView;
}
