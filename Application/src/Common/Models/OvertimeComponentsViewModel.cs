/*
 * Empty result type of GetOvertimeComponentsQuery.
 */
namespace Application.Common.Models;

public sealed class OvertimeComponentsViewModel
{
}
