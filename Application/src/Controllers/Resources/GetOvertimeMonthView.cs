/*
 * Query for one user's overtime month view: month, year, user id and language.
 */
using Domain.Common;

namespace Application.Controllers.Resources
{
    public class GetOvertimeMonthView
    {
        public int Month { get; set; }

        public int Year { get; set; }

        public string UserId { get; set; }
        public string Language { get; set; }
    }
}
