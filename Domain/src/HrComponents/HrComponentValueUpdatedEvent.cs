/*
 * Defines an event pairing an HR component user with one of its values and a command type, set
 * through the constructor.
 */
using Domain.Abstractions;
using Domain.Enums;

namespace Domain.HrComponents;

public sealed class HrComponentValueUpdatedEvent: BaseEvent
{
    public HrComponentValueUpdatedEvent(HrComponentUser baseComponentUser, HrComponentUserValue userValue,
        UserApplicationHrValueCommandType commandType = UserApplicationHrValueCommandType.AddNew)
    {
        BaseComponentUser = baseComponentUser;
        UserValue = userValue;
        CommandType = commandType;
    }

    /// <summary>
    /// These are init properties, so an object initializer can still replace the constructor's
    /// values.
    /// </summary>
    public HrComponentUser BaseComponentUser { get; init; }
    public HrComponentUserValue UserValue { get; init; }
    public UserApplicationHrValueCommandType CommandType { get; init; }
}
