/*
 * Inbox message origins; Broker is the only value, so it is also the default.
 */
namespace Application.Controllers.ViewModels
{
    public enum InboxMessageOrigin
    {
        Broker
    }
}
