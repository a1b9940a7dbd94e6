/*
 * Report item origins; HrComponent is the only member, at 0.
 */
namespace Domain.Enums;

public enum ReportItemOrigin
{
    HrComponent
}
