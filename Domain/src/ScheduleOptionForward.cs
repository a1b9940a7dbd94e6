/*
 * Describes one forward-edit rule: a month day defaulting to 1, a next-month flag, a sort order
 * and the roles it covers.
 */
using Domain.Abstractions;

namespace Domain;

public class ScheduleOptionForward : BaseEntity
{
    public int Order {get; set;}
    public int ScheduleForwardEditMonthDay { get; set; } = 1;
    public bool ScheduleForwardEditNextMonth { get; set; } = false;
    public List<ScheduleOptionForwardRole> Roles { get; set; } = [];
}
