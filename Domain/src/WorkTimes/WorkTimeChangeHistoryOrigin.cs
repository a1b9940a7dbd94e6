/*
 * The members have no explicit values, so reordering them changes the numbers they stand for.
 */
namespace Domain.WorkTimes;

public enum WorkTimeChangeHistoryOrigin
{
    ManuallyAdded,
    RoundedAsRemote,
    None,
    RecalculateWorkTimeRoundings,
    Erp
}
