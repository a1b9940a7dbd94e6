/*
 * Event carrying a WorkTime, set once in the constructor and read-only afterwards.
 */
using Domain.Abstractions;

namespace Domain.WorkTimes;

public class WorkTimeOnBusinessEntranceEvent : BaseEvent
{
    public WorkTime WorkTime { get; }
    public WorkTimeOnBusinessEntranceEvent(WorkTime workTime) {
        WorkTime = workTime;
    }
}
