/*
 * Request for a list of notification briefs from a start timestamp, with a language that defaults
 * to "pl".
 */
using Domain.Common;
using MediatR;

namespace Application.CaApplication.Notifications.Queries.GetNotifications;

public class GetNotificationsQuery : IRequest<List<NotificationBrief>>
{
    public UnixTimestamp StartDate { get; set; }
    public string Language { get; set; } = "pl";
}
