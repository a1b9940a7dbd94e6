/*
 * Domain event carrying the rejected user application, which is set once by the constructor.
 */
using Domain.Abstractions;

namespace Domain.UserApplications;
public class UserApplicationRejectedEvent : BaseEvent
{
    public UserApplicationRejectedEvent(UserApplication userApplication)
    {
        this.UserApplication = userApplication;
    }
    public UserApplication UserApplication { get; }
}
