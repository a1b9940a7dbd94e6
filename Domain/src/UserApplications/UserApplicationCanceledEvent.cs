/*
 * Carries the cancelled user application as an event, set once through the constructor.
 */
using Domain.Abstractions;

namespace Domain.UserApplications;

public class UserApplicationCanceledEvent : BaseEvent
{
    public UserApplication UserApplication { get; }


    public UserApplicationCanceledEvent(UserApplication userApplication)
    {
        UserApplication = userApplication;
    } 
}
