/*
 * Work-time origins: None 0, Delegation 1, BackgroundService 2, Smart 3.
 */
namespace Domain.WorkTimes;

public enum WorkTimeOrigin
{
    None,
    Delegation,
    BackgroundService,
    Smart
}
