/*
 * One day cell of the overtime month view: balance and overtime values as preformatted strings,
 * display colors, tooltip, date and a received flag.
 */
using Domain.Common;

namespace Application.Controllers.Resources
{
    public class GetOvertimeMonthViewDayParams
    {
        public string Balance { get; set; }

        public string BackgroundColor { get; set; }

        public string Gradient { get; set; }

        public UnixTimestamp Date { get; set; }

        public string Tooltip { get; set; }

        public string OvertimeReceived { get; set; }
        public string OvertimeLeft { get; set; }

        public bool Received { get; set; }
    }
}
