/*
 * A flat display row for the notifications list, in which every field apart from Id is text
 * already localized or formatted by the query that fills it.
 */
namespace Application.CaApplication.Notifications.Queries.GetNotifications
{
    using Domain;

    public class NotificationBrief
    {
        public int Id { get; set; }
        public string DisplayName { get; set; } = null!;
        public string Status { get; set; } = null!;
        public string Module { get; set; } = null!;
        public string Provider { get; set; } = null!;
        public string Destination { get; set; } = null!;
        public string CreatedDate { get; set; } = null!;
    }
}
