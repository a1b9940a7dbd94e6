/*
 * Exit calculation modes: BySchedule 0, ByWorkTime 1.
 */
namespace Domain.Enums;

public enum RcpExitCalculationType
{
    BySchedule,
    ByWorkTime
}
