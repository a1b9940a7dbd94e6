namespace Application.Controllers.Resources
{
    /// <summary>
    /// One row of the calendar table: a user (or a month, in the month view) with its day cells.
    /// </summary>
    public class TableItem
    {
        public TableItem(string userId, string displayName)
        {
            UserId = userId;
            DisplayName = displayName;
            Schedules = [];
        }

        public string UserId { get; set; }
        public string DisplayName { get; set; }
        public string UserFacebookId { get; set; }
        public string UserGoogleId { get; set; }
        public string? UserAvatar { get; set; }
        public string Occupation { get; set; }
        public string Department { get; set; }
        public string Card { get; set; }
        public string UserTooltip { get; set; }
        public string BillingPeriodTooltip { get; set; }
        public string MonthName { get; set; }
        public string MonthNumber { get; set; }
        public List<TableScheduleItem> Schedules { get; set; }

        /// <summary>
        /// A row is valid while every one of its cells is.
        /// </summary>
        public bool Valid => Schedules.All(x => x.Valid);
    }
}
