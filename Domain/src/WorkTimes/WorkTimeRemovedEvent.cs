/*
 * Carries only the removed work time's id, not the entity.
 */
using Domain.Abstractions;

namespace Domain.WorkTimes;

public class WorkTimeRemovedEvent : BaseEvent
{
    public int Id { get; }
    public WorkTimeRemovedEvent(int id) {
        Id = id;
    }
}
