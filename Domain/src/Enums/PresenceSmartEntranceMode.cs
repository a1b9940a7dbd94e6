/*
 * Entrance modes: BySchedule is 0, ByDayNorm is 1.
 */
namespace Domain.Enums;

public enum PresenceSmartEntranceMode
{
    BySchedule,
    ByDayNorm
}
