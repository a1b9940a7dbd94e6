/*
 * Event carrying the WorkTime it concerns, set once in the constructor.
 */
using Domain.Abstractions;

namespace Domain.WorkTimes;

public class WorkTimeCreatedEvent : BaseEvent
{
    public WorkTime WorkTime { get; }
    public WorkTimeCreatedEvent(WorkTime workTime) {
        WorkTime = workTime;
    }
}
