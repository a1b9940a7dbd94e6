/*
 * A named tab that holds report tab items.
 */
using System.Collections.Generic;

namespace Application.CaApplication.Reports.Queries.GetCreateReportViewModel
{
    public class CreateReportTab
    {
        public string Name { get; set; }
        /// <summary>
        /// Starts empty, so callers can add items without a null check.
        /// </summary>
        public ICollection<CreateReportTabItem> Items { get; set; } = new List<CreateReportTabItem>();
    }
}
