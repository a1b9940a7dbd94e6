/*
 * Returns calendar table rows for a date range with an item count and extra column definitions.
 */
using System.Collections.Generic;
using Domain.Common;

namespace Application.Controllers.Resources;

public class CalendarTableResponseResource
{
    public UnixTimestamp StartDate { get; set; }
    public UnixTimestamp EndDate { get; set; }
    public int ItemsCount { get; set; }
    public List<TableItem> Array { get; set; }
    public List<CalendarTableAdditionalColumnResource> Columns { get; set; }

    /// <summary>
    /// The collection expressions create empty lists.
    /// </summary>
    public CalendarTableResponseResource()
    {
        Array = [];
        Columns = [];
    }
}
