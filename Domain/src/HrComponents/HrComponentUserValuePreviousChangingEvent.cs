/*
 * Defines an event carrying an HR component user value and a command type, both fixed by the
 * constructor and exposed as get-only properties.
 */
using Domain.Abstractions;
using Domain.Enums;

namespace Domain.HrComponents;

public sealed class HrComponentUserValuePreviousChangingEvent: BaseEvent
{
    public HrComponentUserValuePreviousChangingEvent(HrComponentUserValue baseValue, UserApplicationHrValueCommandType commandType)
    {
        BaseValue = baseValue;
        CommandType = commandType;
    }

    public HrComponentUserValue BaseValue { get; }
    public UserApplicationHrValueCommandType CommandType { get; }
}
