using Domain.Abstractions;

namespace Domain.WorkTimes;

/// <summary>
/// Triggered after committing changes to the database. Only for modified rows.
/// </summary>
public class WorkTimeCommittedEvent : BaseEvent
{
    /// <summary>
    /// Carries the tracked entity itself, so handlers see the state it had when committed.
    /// </summary>
    public WorkTime WorkTime { get; }
    public WorkTimeCommittedEvent(WorkTime workTime) {
        WorkTime = workTime;
    }
}
