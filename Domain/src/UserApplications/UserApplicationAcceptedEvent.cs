/*
 * Defines the event raised with an accepted user application, and a record tying that application
 * and a user id to an HR component and a bonus amount.
 */
using Domain.Abstractions;
using Domain.ComplexTypes;
using Domain.Enums;

namespace Domain.UserApplications;

public class UserApplicationAcceptedEvent : BaseEvent
{
    public UserApplicationAcceptedEvent(UserApplication userApplication)
    {
        UserApplication = userApplication;
    }
    
    public UserApplication UserApplication { get; }
}

public sealed class UserApplicationAcceptedBonusData
{
    public int UserApplicationId { get; init; }
    public UserApplication UserApplication { get; init; }
    public string UserId { get; init; }
    /// <summary>
    /// Defaults to an instance built from two nulls, so it is set unless an initializer replaces
    /// it.
    /// </summary>
    public HrComponentElementParent HrComponent { get; init; } = new(null, null);
    public decimal Bonus { get; init; }
}
