/*
 * Timing entry: an integer Value read according to its DaysValueType.
 */
using Domain.Abstractions;
using Domain.Enums;

namespace Domain;

public class HrComponentNotificationDaysToSend : BaseEntity
{
    public int Value { get; set; }
    public DaysValueType Type { get; set; }
}
