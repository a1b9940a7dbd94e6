/*
 * Change history origins: None 0, RecalculateWorkTimeRoundings 1.
 */
namespace Domain.WorkTimes;

public enum WorkTimeChangeHistoryOrigin
{
    None,
    RecalculateWorkTimeRoundings
}
