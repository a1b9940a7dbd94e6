/*
 * Announces a changed work time; conflict validation is requested unless the caller passes false.
 */
using Domain.Abstractions;

namespace Domain.WorkTimes;

public class WorkTimeUpdatedEvent : BaseEvent
{
    public WorkTime WorkTime { get; }
    public bool ValidateConflicts { get; }


    public WorkTimeUpdatedEvent(WorkTime workTime, bool validateConflicts = true)
    {
        WorkTime = workTime;
        ValidateConflicts = validateConflicts;
    }
}
