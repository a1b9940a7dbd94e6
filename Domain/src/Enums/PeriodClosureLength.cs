/*
 * M1–M12 take values 0–11 and Off takes 12.
 */
namespace Domain.Enums;

public enum PeriodClosureLength
{
    M1,
    M2,
    M3,
    M4,
    M5,
    M6,
    M7,
    M8,
    M9,
    M10,
    M11,
    M12,
    Off,
}
