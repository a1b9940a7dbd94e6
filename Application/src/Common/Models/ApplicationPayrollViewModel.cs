/*
 * Empty item type of the list GetApplicationPayrollQuery returns.
 */
namespace Application.Common.Models;

public sealed class ApplicationPayrollViewModel
{
}
